// Stand-in for the Windows Phone SDK: the part of its XAML reader that builds a page's tree of
// stand-in objects, and its data bindings. No registry serves it; nothing is rendered.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace System.Windows
{
    /// <summary>
    /// Construye los objetos de un XAML: la etiqueta da el tipo por su clr-namespace (el espacio
    /// por defecto es System.Windows.Controls), los atributos fijan propiedades, enlazan datos o
    /// conectan eventos con los manejadores de la raíz, y los hijos van a Items, Children o Content.
    /// </summary>
    internal class CargadorXaml
    {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private const string Presentacion = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
        private const string EspacioClr = "clr-namespace:";

        private readonly object _raiz;
        private readonly Dictionary<string, object> _recursos = new Dictionary<string, object>();
        private readonly Dictionary<string, object> _nombres = new Dictionary<string, object>();

        private CargadorXaml(object raiz)
        {
            _raiz = raiz;
        }

        internal static void Cargar(object raiz, XElement xaml)
        {
            var cargador = new CargadorXaml(raiz);
            FrameworkElement elemento = raiz as FrameworkElement;
            if (elemento != null)
                elemento.Nombres = cargador._nombres;
            cargador.Rellenar(raiz, xaml);
        }

        internal object Crear(XElement xaml)
        {
            Type tipo = Tipo(xaml.Name);
            object objeto;
            if (tipo == typeof(DataTemplate))
                objeto = new DataTemplate(xaml.Elements().Single(), this);
            else
            {
                objeto = Activator.CreateInstance(tipo);
                Rellenar(objeto, xaml);
            }
            string nombre = (string)xaml.Attribute(X + "Name");
            // Names inside each template copy go into the page's one dictionary, and a later copy
            // overwrites an earlier one. In Silverlight each template copy has its own namescope.
            if (nombre != null)
                _nombres[nombre] = objeto;
            return objeto;
        }

        private void Rellenar(object objeto, XElement xaml)
        {
            foreach (XAttribute atributo in xaml.Attributes())
                Atributo(objeto, atributo);
            foreach (XElement hijo in xaml.Elements())
            {
                string[] partes = hijo.Name.LocalName.Split('.');
                if (partes.Length == 1)
                    Añadir(objeto, Crear(hijo));
                else if (partes[1] == "Resources")
                    foreach (XElement recurso in hijo.Elements())
                        _recursos[(string)recurso.Attribute(X + "Key") ?? (string)recurso.Attribute(X + "Name")] = Crear(recurso);
                else
                {
                    // Elemento de propiedad, como LoopingSelector.DataSource; los que el sustituto
                    // no tiene (Grid.RowDefinitions) se saltan.
                    PropertyInfo propiedad = objeto.GetType().GetProperty(partes[1]);
                    if (propiedad != null)
                        propiedad.SetValue(objeto, Crear(hijo.Elements().Single()));
                }
            }
        }

        private static void Añadir(object padre, object hijo)
        {
            if (padre is ItemsControl)
                ((ItemsControl)padre).Items.Add(hijo);
            else if (padre is Panel)
                ((Panel)padre).Children.Add(hijo);
            else if (padre is ContentControl)
                ((ContentControl)padre).Content = hijo;
        }

        private void Atributo(object objeto, XAttribute atributo)
        {
            string nombre = atributo.Name.LocalName;
            string valor = atributo.Value;
            if (atributo.Name == X + "Name" || nombre == "Name")
            {
                if (objeto is FrameworkElement)
                    ((FrameworkElement)objeto).Name = valor;
                return;
            }
            // Declaraciones, x:Class y x:Key, y propiedades adjuntas como Grid.Row.
            if (atributo.IsNamespaceDeclaration || atributo.Name.Namespace != XNamespace.None || nombre.Contains('.'))
                return;
            EventInfo evento = objeto.GetType().GetEvent(nombre);
            if (evento != null)
            {
                MethodInfo manejador = _raiz.GetType().GetMethod(valor, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                evento.AddEventHandler(objeto, Delegate.CreateDelegate(evento.EventHandlerType, _raiz, manejador));
                return;
            }
            PropertyInfo propiedad = Enlace.Propiedad(objeto.GetType(), nombre);
            if (propiedad == null || !propiedad.CanWrite)
                return;
            // Markup extensions other than Binding and StaticResource, such as {x:Null} or
            // {TemplateBinding}, match no branch here and leave the property unset. XAML applies
            // them.
            if (valor.StartsWith("{Binding", StringComparison.Ordinal))
                ((FrameworkElement)objeto).Enlaces.Add(NuevoEnlace((FrameworkElement)objeto, propiedad, valor));
            else if (valor.StartsWith("{StaticResource ", StringComparison.Ordinal))
            {
                // Los recursos del tema del teléfono (PhoneTextNormalStyle...) no están: se saltan.
                object recurso;
                // Here a key that is not in the dictionary is skipped silently. Silverlight XAML
                // fails the load with a XamlParseException.
                if (_recursos.TryGetValue(Clave(valor), out recurso))
                    propiedad.SetValue(objeto, recurso);
            }
            else if (!valor.StartsWith("{", StringComparison.Ordinal))
            {
                // Only string, object, bool, int and double properties are set here. Values for
                // other types, such as a brush, an enum or a Thickness, are dropped, unlike XAML,
                // which converts them with type converters.
                Type tipo = propiedad.PropertyType;
                if (tipo == typeof(string) || tipo == typeof(object))
                    propiedad.SetValue(objeto, valor);
                else if (tipo == typeof(bool) || tipo == typeof(int) || tipo == typeof(double))
                    propiedad.SetValue(objeto, Convert.ChangeType(valor, tipo, CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// {Binding Ruta[, Mode=TwoWay][, Converter={StaticResource Clave}]}
        /// </summary>
        private Enlace NuevoEnlace(FrameworkElement destino, PropertyInfo propiedad, string texto)
        {
            string ruta = string.Empty;
            bool dosSentidos = false;
            IValueConverter convertidor = null;
            foreach (string parte in texto.Substring("{Binding".Length, texto.Length - "{Binding".Length - 1).Split(',').Select(p => p.Trim()))
            {
                if (parte.StartsWith("Mode=", StringComparison.Ordinal))
                    dosSentidos = parte == "Mode=TwoWay";
                else if (parte.StartsWith("Converter=", StringComparison.Ordinal))
                    convertidor = (IValueConverter)_recursos[Clave(parte.Substring("Converter=".Length))];
                else
                    ruta = parte.StartsWith("Path=", StringComparison.Ordinal) ? parte.Substring("Path=".Length) : parte;
            }
            return new Enlace(destino, propiedad, ruta, dosSentidos, convertidor);
        }

        private static string Clave(string staticResource)
        {
            return staticResource.Trim('{', '}').Substring("StaticResource ".Length).Trim();
        }

        private Type Tipo(XName nombre)
        {
            string espacio = nombre.NamespaceName;
            string ensamblado = null;
            // This stub maps the presentation namespace only to System.Windows.Controls, so a tag
            // from that namespace whose type lives in another CLR namespace throws here.
            // Silverlight XAML maps that namespace to several CLR namespaces.
            if (espacio == Presentacion)
                espacio = "System.Windows.Controls";
            else
            {
                string[] partes = espacio.Substring(EspacioClr.Length).Split(';');
                espacio = partes[0];
                if (partes.Length > 1)
                    ensamblado = partes[1].Substring("assembly=".Length);
            }
            string completo = espacio + "." + nombre.LocalName;
            Type tipo = typeof(CargadorXaml).Assembly.GetType(completo) ?? _raiz.GetType().Assembly.GetType(completo);
            if (tipo == null && ensamblado != null)
                tipo = Assembly.Load(ensamblado).GetType(completo);
            if (tipo == null)
                throw new InvalidOperationException("Tipo de XAML desconocido: " + completo);
            return tipo;
        }
    }

    /// <summary>
    /// Enlace de una propiedad con una ruta del contexto de datos: propiedades (la del tipo más
    /// derivado con ese nombre) e indexadores [clave].
    /// </summary>
    internal class Enlace
    {
        private static readonly Regex Pasos = new Regex(@"(\w+)|\[([^\]]*)\]");
        private readonly FrameworkElement _destino;
        private readonly PropertyInfo _propiedad;
        private readonly string _ruta;
        private readonly IValueConverter _convertidor;
        internal readonly bool DosSentidos;

        internal Enlace(FrameworkElement destino, PropertyInfo propiedad, string ruta, bool dosSentidos, IValueConverter convertidor)
        {
            _destino = destino;
            _propiedad = propiedad;
            _ruta = ruta;
            DosSentidos = dosSentidos;
            _convertidor = convertidor;
        }

        internal static PropertyInfo Propiedad(Type tipo, string nombre)
        {
            return tipo.GetProperties()
                .Where(p => p.Name == nombre && p.GetIndexParameters().Length == 0)
                .OrderByDescending(p => Profundidad(p.DeclaringType))
                .FirstOrDefault();
        }

        private static int Profundidad(Type tipo)
        {
            return tipo == null ? 0 : 1 + Profundidad(tipo.BaseType);
        }

        /// <summary>
        /// Lleva el valor del origen al destino; sin contexto de datos no hay nada que leer.
        /// </summary>
        internal void Leer()
        {
            object valor = _destino.DataContext;
            if (valor == null)
                return;
            foreach (Match paso in Pasos.Matches(_ruta))
                valor = valor == null ? null : Miembro(valor, paso).GetValue(valor, Indice(valor, paso));
            if (_convertidor != null)
                valor = _convertidor.Convert(valor, _propiedad.PropertyType, null, CultureInfo.CurrentCulture);
            if (valor is string && _propiedad.PropertyType == typeof(ImageSource))
                valor = new BitmapImage(new Uri((string)valor, UriKind.RelativeOrAbsolute));
            else if (valor != null && _propiedad.PropertyType == typeof(string))
                valor = valor.ToString();
            _propiedad.SetValue(_destino, valor);
        }

        /// <summary>
        /// Lleva el valor del destino al origen. Un error se escribe y el origen se queda como
        /// estaba, como hace un enlace.
        /// </summary>
        internal void Escribir()
        {
            object origen = _destino.DataContext;
            List<Match> pasos = Pasos.Matches(_ruta).Cast<Match>().ToList();
            foreach (Match paso in pasos.Take(pasos.Count - 1))
                origen = Miembro(origen, paso).GetValue(origen, Indice(origen, paso));
            Match ultimo = pasos.Last();
            try
            {
                // The target's value is written as it stands, with no ConvertBack and no
                // conversion to the source's type. So text bound to an int property ends in the
                // log here, whereas a Silverlight TwoWay binding converts it first.
                Miembro(origen, ultimo).SetValue(origen, _propiedad.GetValue(_destino), BindingFlags.DoNotWrapExceptions, null, Indice(origen, ultimo), null);
            }
            catch (Exception e)
            {
                Console.WriteLine("[Binding] " + _ruta + ": " + e.Message);
            }
        }

        private static PropertyInfo Miembro(object origen, Match paso)
        {
            return paso.Groups[1].Success
                ? Propiedad(origen.GetType(), paso.Groups[1].Value)
                : origen.GetType().GetProperties().First(p => p.GetIndexParameters().Length == 1);
        }

        private static object[] Indice(object origen, Match paso)
        {
            if (paso.Groups[1].Success)
                return null;
            Type tipo = Miembro(origen, paso).GetIndexParameters()[0].ParameterType;
            return new[] { Convert.ChangeType(paso.Groups[2].Value, tipo, CultureInfo.InvariantCulture) };
        }
    }
}
