// Stand-in for the Windows Phone SDK and its toolkit (Microsoft.Phone.*, System.Windows.Navigation):
// no registry serves them. Nothing is rendered: pages, pivots and lists keep their state, and the
// stand-in phone (Microsoft.Phone.Emulator) navigates and raises their events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Windows.Threading;
using Microsoft.Phone.Controls;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : UserControl
    {
        private bool _cargada;

        public NavigationService NavigationService { get; internal set; }

        public NavigationContext NavigationContext { get; internal set; }

        protected virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        /// <summary>
        /// La página se muestra: OnNavigatedTo, los enlaces se leen y, la primera vez, Loaded.
        /// </summary>
        internal void Mostrar()
        {
            OnNavigatedTo(new NavigationEventArgs());
            LeerEnlaces();
            if (_cargada)
                return;
            _cargada = true;
            foreach (FrameworkElement elemento in Arbol().ToList())
                elemento.LanzarLoaded();
        }
    }

    /// <summary>
    /// Marco que muestra la página actual; navega con su NavigationService.
    /// </summary>
    public class PhoneApplicationFrame : ContentControl
    {
        public PhoneApplicationFrame()
        {
            NavigationService = new NavigationService(this);
        }

        internal NavigationService NavigationService { get; private set; }
    }

    public class Pivot : ItemsControl
    {
        private object _seleccionado;

        public object Title { get; set; }

        public event SelectionChangedEventHandler SelectionChanged;

        /// <summary>
        /// El elemento a la vista: el elegido si sigue en la lista, si no el primero.
        /// </summary>
        internal object Seleccionado
        {
            get { return Items.Contains(_seleccionado) ? _seleccionado : Items.FirstOrDefault(); }
        }

        internal void Seleccionar(object item)
        {
            object anterior = Seleccionado;
            _seleccionado = item;
            if (SelectionChanged != null)
                SelectionChanged(this, new SelectionChangedEventArgs(new[] { anterior }, new[] { item }));
        }
    }

    public class PivotItem : ContentControl
    {
        public object Header { get; set; }
    }

    public class MultiselectList : ItemsControl
    {
        public MultiselectList()
        {
            SelectedItems = new List<object>();
        }

        public IList SelectedItems { get; private set; }

        public bool IsSelectionEnabled { get; set; }
    }

    /// <summary>
    /// Al cambiar IsSelected lanza Selected o Unselected; después su lista lo añade a
    /// SelectedItems, si sigue marcado, o lo quita.
    /// </summary>
    public class MultiselectItem : ContentControl
    {
        private bool _isSelected;

        public event RoutedEventHandler Selected;

        public event RoutedEventHandler Unselected;

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value)
                    return;
                _isSelected = value;
                RoutedEventHandler manejador = value ? Selected : Unselected;
                if (manejador != null)
                    manejador(this, new RoutedEventArgs());
                MultiselectList lista = Parent as MultiselectList;
                if (lista == null)
                    return;
                if (value && _isSelected && !lista.SelectedItems.Contains(this))
                    lista.SelectedItems.Add(this);
                else if (!value && !_isSelected)
                    lista.SelectedItems.Remove(this);
            }
        }
    }
}

namespace Microsoft.Phone.Controls.Primitives
{
    public interface ILoopingSelectorDataSource
    {
        object SelectedItem { get; set; }

        event EventHandler<SelectionChangedEventArgs> SelectionChanged;
    }

    public class LoopingSelector : Control
    {
        public ILoopingSelectorDataSource DataSource { get; set; }

        public event EventHandler<ManipulationCompletedEventArgs> ManipulationCompleted;

        internal void LanzarManipulationCompleted()
        {
            if (ManipulationCompleted != null)
                ManipulationCompleted(this, new ManipulationCompletedEventArgs());
        }
    }
}

namespace Microsoft.Phone.Shell
{
    /// <summary>
    /// La bandeja del sistema: el sustituto no tiene pantalla, así que no hay nada que ocultar.
    /// </summary>
    public static class SystemTray
    {
    }
}

namespace Microsoft.Phone.Tasks
{
    public enum TaskResult
    {
        OK,
        Cancel
    }

    public class PhotoResult : EventArgs
    {
        internal PhotoResult(TaskResult taskResult, Stream chosenPhoto)
        {
            TaskResult = taskResult;
            ChosenPhoto = chosenPhoto;
        }

        public TaskResult TaskResult { get; private set; }

        public Stream ChosenPhoto { get; private set; }
    }

    /// <summary>
    /// Termina con la foto que el usuario ha escogido en el teléfono, o con Cancel si no hay.
    /// </summary>
    public class PhotoChooserTask
    {
        internal static string SiguienteFoto;

        public event EventHandler<PhotoResult> Completed;

        public bool ShowCamera { get; set; }

        public int PixelHeight { get; set; }

        public int PixelWidth { get; set; }

        public void Show()
        {
            string fichero = SiguienteFoto;
            SiguienteFoto = null;
            using (Stream foto = fichero == null ? null : File.OpenRead(fichero))
                if (Completed != null)
                    Completed(this, new PhotoResult(foto == null ? TaskResult.Cancel : TaskResult.OK, foto));
        }
    }
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationContext
    {
        internal NavigationContext(IDictionary<string, string> queryString)
        {
            QueryString = queryString;
        }

        public IDictionary<string, string> QueryString { get; private set; }
    }

    /// <summary>
    /// Crea la página de la ruta ("/Pagina.xaml?id=3") con el tipo de ese nombre de la
    /// aplicación, y guarda las anteriores para volver.
    /// </summary>
    public class NavigationService
    {
        private readonly PhoneApplicationFrame _marco;
        private readonly Stack<PhoneApplicationPage> _historial = new Stack<PhoneApplicationPage>();

        internal NavigationService(PhoneApplicationFrame marco)
        {
            _marco = marco;
        }

        public bool Navigate(Uri source)
        {
            string[] partes = source.OriginalString.Split('?');
            string nombre = Path.GetFileNameWithoutExtension(partes[0]);
            Type tipo = Application.Current.GetType().Assembly.GetTypes()
                .FirstOrDefault(t => t.Name == nombre && typeof(PhoneApplicationPage).IsAssignableFrom(t));
            if (tipo == null)
                throw new ArgumentException("no hay página " + partes[0]);
            var consulta = new Dictionary<string, string>();
            if (partes.Length > 1)
                foreach (string[] par in partes[1].Split('&').Select(p => p.Split('=')))
                    consulta[par[0]] = Uri.UnescapeDataString(par.Length > 1 ? par[1] : string.Empty);
            var pagina = (PhoneApplicationPage)Activator.CreateInstance(tipo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DoNotWrapExceptions, null, null, null);
            pagina.NavigationContext = new NavigationContext(consulta);
            pagina.NavigationService = this;
            _historial.Push(pagina);
            Mostrar(pagina);
            return true;
        }

        public void GoBack()
        {
            if (_historial.Count < 2)
                throw new InvalidOperationException("no hay página anterior");
            _historial.Pop();
            Mostrar(_historial.Peek());
        }

        private void Mostrar(PhoneApplicationPage pagina)
        {
            _marco.Content = pagina;
            pagina.Mostrar();
            Dispatcher.Principal.Ejecutar();
        }
    }
}
