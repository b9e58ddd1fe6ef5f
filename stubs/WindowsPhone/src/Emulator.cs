// Stand-in for the Windows Phone SDK: the phone itself, reduced to text. No registry serves it and
// nothing is rendered. It starts the App on the page that its manifest names, takes one input per
// line and shows the current page as text; its actions are also a small API for tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Controls.Primitives;
using Microsoft.Phone.Tasks;

namespace Microsoft.Phone
{
    public class Emulator
    {
        private readonly PhoneApplicationFrame _marco;

        private Emulator(PhoneApplicationFrame marco)
        {
            _marco = marco;
        }

        /// <summary>
        /// Lleva la aplicación a la página de inicio de su manifiesto (WMAppManifest.xml).
        /// </summary>
        public static Emulator Start(Application app)
        {
            XDocument manifiesto;
            // Here the manifest is read from an embedded resource of the app's assembly, whereas a
            // phone reads WMAppManifest.xml from the installed package.
            using (Stream xml = app.GetType().Assembly.GetManifestResourceStream("WMAppManifest.xml"))
                manifiesto = XDocument.Load(xml);
            string inicio = (string)manifiesto.Descendants("DefaultTask").Single().Attribute("NavigationPage");
            var telefono = new Emulator((PhoneApplicationFrame)app.RootVisual);
            telefono._marco.NavigationService.Navigate(new Uri("/" + inicio, UriKind.Relative));
            return telefono;
        }

        /// <summary>
        /// Arranca la aplicación y atiende una entrada por línea hasta que se acaban.
        /// </summary>
        public static void Run(Application app, TextReader entrada)
        {
            Emulator telefono = Start(app);
            string linea;
            while ((linea = entrada.ReadLine()) != null)
                telefono.Execute(linea);
        }

        public PhoneApplicationPage Page
        {
            get { return (PhoneApplicationPage)_marco.Content; }
        }

        /// <summary>
        /// Una entrada: la orden y sus argumentos, entre comillas si llevan espacios.
        /// </summary>
        public void Execute(string linea)
        {
            List<string> p = Regex.Matches(linea, "\"([^\"]*)\"|(\\S+)").Cast<Match>()
                .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToList();
            if (p.Count == 0)
                return;
            Console.WriteLine("> " + linea);
            try
            {
                switch (p[0] + "/" + (p.Count - 1))
                {
                    case "show/0": Console.Write(Show()); break;
                    case "type/2": Type(p[1], p[2]); break;
                    case "tap/1": Tap(p[1]); break;
                    case "check/2": Check(p[1], p[2]); break;
                    case "uncheck/2": Uncheck(p[1], p[2]); break;
                    case "pick/2": Pick(p[1], int.Parse(p[2])); break;
                    case "pivot/2": Pivot(p[1], p[2]); break;
                    case "open/2": Open(p[1], p[2]); break;
                    case "photo/1": Photo(p[1]); break;
                    case "cancel/0": Cancel(); break;
                    case "back/0": Back(); break;
                    default: throw new ArgumentException("entrada desconocida: " + linea);
                }
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is InvalidOperationException)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }

        #region Acciones
        public void Type(string name, string text)
        {
            TextBox caja = Buscar<TextBox>(name);
            caja.Text = text;
            caja.PerderFoco();
            Procesar();
        }

        public void Tap(string content)
        {
            Buscar<Button>(b => Texto(b.Content) == content, content).LanzarClick();
            Procesar();
        }

        public void Check(string list, string item)
        {
            Marcar(list, item, true);
        }

        public void Uncheck(string list, string item)
        {
            Marcar(list, item, false);
        }

        public void Pick(string name, int number)
        {
            LoopingSelector selector = Buscar<LoopingSelector>(name);
            selector.DataSource.SelectedItem = number;
            selector.LanzarManipulationCompleted();
            Procesar();
        }

        public void Pivot(string name, string header)
        {
            Controls.Pivot pivot = Buscar<Controls.Pivot>(name);
            PivotItem item = pivot.Items.OfType<PivotItem>().FirstOrDefault(i => Texto(i.Header) == header);
            if (item == null)
                throw new ArgumentException("no hay " + header + " en " + name);
            pivot.Seleccionar(item);
            Procesar();
        }

        public void Open(string list, string item)
        {
            ListBox lista = Lista<ListBox>(list);
            int i = lista.Generados.FindIndex(v => Mostrado(v) == item || Mostrado(v).Split(new[] { " | " }, StringSplitOptions.None)[0] == item);
            if (i < 0)
                throw new ArgumentException("no hay " + item + " en " + list);
            lista.SelectedItem = lista.Origen[i];
            lista.LanzarTap();
            Procesar();
        }

        public void Photo(string file)
        {
            PhotoChooserTask.SiguienteFoto = file;
        }

        public void Cancel()
        {
            MessageBox.CancelarSiguiente = true;
        }

        public void Back()
        {
            _marco.NavigationService.GoBack();
        }
        #endregion

        /// <summary>
        /// La página actual como texto: cada elemento con su nombre y su estado.
        /// </summary>
        public string Show()
        {
            var texto = new StringBuilder("[" + Page.GetType().Name + "]" + Environment.NewLine);
            Describir(Page, texto, 1);
            return texto.ToString();
        }

        private void Describir(FrameworkElement elemento, StringBuilder texto, int nivel)
        {
            string estado = Estado(elemento);
            if (estado != null)
                texto.Append(' ', nivel * 2).AppendLine(estado.Trim());
            int siguiente = estado == null ? nivel : nivel + 1;
            ItemsControl lista = elemento as ItemsControl;
            if (lista != null && lista.ItemsSource != null)
                foreach (FrameworkElement vista in lista.Generados)
                    texto.Append(' ', siguiente * 2).AppendLine(("- " + Mostrado(vista)).TrimEnd());
            else
                foreach (FrameworkElement hijo in elemento.Hijos)
                    Describir(hijo, texto, siguiente);
        }

        private static string Estado(FrameworkElement e)
        {
            string nombre = e.Name == null ? string.Empty : " " + e.Name;
            if (e is TextBox)
                return "TextBox" + nombre + ": \"" + ((TextBox)e).Text + "\"";
            if (e is TextBlock)
                return string.IsNullOrEmpty(((TextBlock)e).Text) && e.Name == null ? null : "TextBlock" + nombre + ": " + ((TextBlock)e).Text;
            if (e is Image)
                return "Image" + nombre + ": " + (((Image)e).Source == null ? "(sin imagen)" : ((Image)e).Source.ToString());
            if (e is Button)
                return "Button \"" + Texto(((Button)e).Content) + "\"";
            if (e is Controls.Pivot)
            {
                Controls.Pivot p = (Controls.Pivot)e;
                return "Pivot" + nombre + (p.Title == null ? string.Empty : " " + p.Title) + ": " + string.Join(" | ", p.Items.OfType<PivotItem>()
                    .Select(i => i == p.Seleccionado ? "[" + Texto(i.Header) + "]" : Texto(i.Header)));
            }
            if (e is PivotItem)
                return "PivotItem \"" + Texto(((PivotItem)e).Header) + "\"";
            if (e is MultiselectItem)
                return (((MultiselectItem)e).IsSelected ? "[x] " : "[ ] ") + Texto(((MultiselectItem)e).Content);
            if (e is LoopingSelector)
                return "LoopingSelector" + nombre + ": " + Texto(((LoopingSelector)e).DataSource.SelectedItem);
            if (e is ItemsControl && e.Name != null)
                return e.GetType().Name + nombre;
            return null;
        }

        /// <summary>
        /// Lo que muestra la vista de un elemento de lista: sus textos e imágenes.
        /// </summary>
        private static string Mostrado(FrameworkElement vista)
        {
            return string.Join(" | ", vista.Arbol().Select(e => e is TextBlock ? ((TextBlock)e).Text : e is Image ? Texto(((Image)e).Source) : null)
                .Where(t => !string.IsNullOrEmpty(t)));
        }

        private static string Texto(object valor)
        {
            return valor == null ? string.Empty : valor.ToString();
        }

        private void Marcar(string list, string item, bool valor)
        {
            MultiselectList lista = Lista<MultiselectList>(list);
            MultiselectItem elemento = lista.Items.OfType<MultiselectItem>().FirstOrDefault(i => Texto(i.Content) == item);
            if (elemento == null)
                throw new ArgumentException("no hay " + item + " en " + list);
            elemento.IsSelected = valor;
            Procesar();
        }

        /// <summary>
        /// La lista de ese nombre, o la que está en el PivotItem con esa cabecera.
        /// </summary>
        private T Lista<T>(string list) where T : ItemsControl
        {
            T lista = Page.Arbol().OfType<PivotItem>().Where(i => Texto(i.Header) == list).SelectMany(i => i.Arbol()).OfType<T>().FirstOrDefault();
            return lista ?? Buscar<T>(list);
        }

        private T Buscar<T>(string name) where T : FrameworkElement
        {
            return Buscar<T>(e => e.Name == name, name);
        }

        private T Buscar<T>(Func<T, bool> condicion, string descripcion) where T : FrameworkElement
        {
            T encontrado = Page.Arbol().OfType<T>().FirstOrDefault(condicion);
            if (encontrado == null)
                throw new ArgumentException("no hay " + typeof(T).Name + " " + descripcion);
            return encontrado;
        }

        /// <summary>
        /// Tras cada entrada el teléfono vacía la cola del Dispatcher.
        /// </summary>
        private static void Procesar()
        {
            // Queued Dispatcher work runs here only after the inputs that call this method: Show,
            // Photo, Cancel and Back run none. A phone's UI thread runs queued work as soon as it
            // is free.
            Dispatcher.Principal.Ejecutar();
        }
    }
}
