// Stand-in for the Windows Phone SDK (System.Windows): no registry serves it. Nothing is rendered:
// the elements form a tree of plain objects that the stand-in phone (Microsoft.Phone.Emulator)
// shows as text and drives with its inputs.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows
{
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Elemento del árbol de una página: nombre, padre, contexto de datos heredado y enlaces.
    /// </summary>
    public class FrameworkElement
    {
        private object _dataContext;
        private bool _dataContextPropio;
        internal readonly List<Enlace> Enlaces = new List<Enlace>();
        // Nombres x:Name de la raíz de un XAML, para FindName.
        internal Dictionary<string, object> Nombres;

        public string Name { get; set; }

        public FrameworkElement Parent { get; internal set; }

        public Brush OpacityMask { get; set; }

        public Dispatcher Dispatcher
        {
            get { return Dispatcher.Principal; }
        }

        public event RoutedEventHandler Loaded;

        public event EventHandler<GestureEventArgs> Tap;

        /// <summary>
        /// El contexto propio o, si no tiene, el del padre. Al fijarlo se leen los enlaces del
        /// subárbol.
        /// </summary>
        public object DataContext
        {
            get { return _dataContextPropio ? _dataContext : (Parent == null ? null : Parent.DataContext); }
            set
            {
                _dataContext = value;
                _dataContextPropio = true;
                LeerEnlaces();
            }
        }

        public object FindName(string name)
        {
            object encontrado = null;
            if (Nombres != null)
                Nombres.TryGetValue(name, out encontrado);
            return encontrado;
        }

        internal virtual IEnumerable<FrameworkElement> Hijos
        {
            get { return Enumerable.Empty<FrameworkElement>(); }
        }

        /// <summary>
        /// Este elemento y todos los que cuelgan de él, en orden.
        /// </summary>
        internal IEnumerable<FrameworkElement> Arbol()
        {
            yield return this;
            foreach (FrameworkElement hijo in Hijos.ToList())
                foreach (FrameworkElement descendiente in hijo.Arbol())
                    yield return descendiente;
        }

        internal void LeerEnlaces()
        {
            foreach (FrameworkElement elemento in Arbol().ToList())
                foreach (Enlace enlace in elemento.Enlaces)
                    enlace.Leer();
        }

        internal void LanzarLoaded()
        {
            if (Loaded != null)
                Loaded(this, new RoutedEventArgs());
        }

        internal void LanzarTap()
        {
            if (Tap != null)
                Tap(this, new GestureEventArgs());
        }
    }

    /// <summary>
    /// La aplicación: la raíz visual (el marco de páginas) y la carga de sus XAML.
    /// </summary>
    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public FrameworkElement RootVisual { get; set; }

        /// <summary>
        /// Construye el árbol del XAML incrustado "/Ensamblado;component/Pagina.xaml" sobre el
        /// objeto dado, como hace el InitializeComponent generado.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string ruta = resourceLocator.OriginalString;
            string recurso = ruta.Substring(ruta.IndexOf(";component/", StringComparison.Ordinal) + ";component/".Length);
            using (Stream xaml = component.GetType().Assembly.GetManifestResourceStream(recurso))
                CargadorXaml.Cargar(component, XDocument.Load(xaml).Root);
        }
    }

    public enum MessageBoxButton
    {
        OK,
        OKCancel
    }

    public enum MessageBoxResult
    {
        None,
        OK,
        Cancel
    }

    /// <summary>
    /// Escribe el mensaje en la salida y contesta OK, salvo que el teléfono haya pedido Cancel
    /// para el siguiente.
    /// </summary>
    public static class MessageBox
    {
        internal static bool CancelarSiguiente;

        public static MessageBoxResult Show(string messageBoxText)
        {
            return Show(messageBoxText, string.Empty, MessageBoxButton.OK);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Console.WriteLine("[MessageBox] " + (caption.Length > 0 ? caption + ": " : string.Empty) + messageBoxText);
            if (!CancelarSiguiente)
                return MessageBoxResult.OK;
            CancelarSiguiente = false;
            return MessageBoxResult.Cancel;
        }
    }
}

namespace System.Windows.Threading
{
    /// <summary>
    /// Cola del hilo de la interfaz: el teléfono la vacía tras cada navegación y cada entrada.
    /// </summary>
    public class Dispatcher
    {
        internal static readonly Dispatcher Principal = new Dispatcher();
        private readonly Queue<Action> _cola = new Queue<Action>();

        public void BeginInvoke(Action a)
        {
            _cola.Enqueue(a);
        }

        internal void Ejecutar()
        {
            while (_cola.Count > 0)
                _cola.Dequeue()();
        }
    }
}

namespace System.Windows.Input
{
    public class GestureEventArgs : EventArgs
    {
    }

    public class ManipulationCompletedEventArgs : EventArgs
    {
    }
}
