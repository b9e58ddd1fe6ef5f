// Stand-in for the Windows Phone SDK (System.Windows.Controls): no registry serves it. Nothing is
// rendered: each control keeps its state, and the stand-in phone raises its events.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using System.Xml.Linq;

namespace System.Windows.Controls
{
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
        public SelectionChangedEventArgs(IList removedItems, IList addedItems)
        {
            RemovedItems = removedItems;
            AddedItems = addedItems;
        }

        public IList RemovedItems { get; private set; }

        public IList AddedItems { get; private set; }
    }

    /// <summary>
    /// Colección de hijos que los cuelga de su dueño.
    /// </summary>
    public class ItemCollection : Collection<object>
    {
        private readonly FrameworkElement _dueño;

        internal ItemCollection(FrameworkElement dueño)
        {
            _dueño = dueño;
        }

        protected override void InsertItem(int index, object item)
        {
            FrameworkElement elemento = item as FrameworkElement;
            if (elemento != null)
                elemento.Parent = _dueño;
            base.InsertItem(index, item);
        }
    }

    public class Control : FrameworkElement
    {
        public Brush Foreground { get; set; }

        public Brush Background { get; set; }

        public Brush BorderBrush { get; set; }

        public double FontSize { get; set; }
    }

    public class ContentControl : Control
    {
        private object _content;

        public object Content
        {
            get { return _content; }
            set
            {
                _content = value;
                FrameworkElement elemento = value as FrameworkElement;
                if (elemento != null)
                    elemento.Parent = this;
            }
        }

        internal override IEnumerable<FrameworkElement> Hijos
        {
            get { return new[] { Content }.OfType<FrameworkElement>(); }
        }
    }

    public class UserControl : ContentControl
    {
    }

    public class ScrollViewer : ContentControl
    {
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void LanzarClick()
        {
            if (Click != null)
                Click(this, new RoutedEventArgs());
        }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class TextBox : Control
    {
        public string Text { get; set; }

        public event RoutedEventHandler LostFocus;

        /// <summary>
        /// Los enlaces TwoWay de Text escriben en su origen antes que los manejadores de LostFocus.
        /// </summary>
        internal void PerderFoco()
        {
            foreach (Enlace enlace in Enlaces.Where(e => e.DosSentidos))
                enlace.Escribir();
            if (LostFocus != null)
                LostFocus(this, new RoutedEventArgs());
        }
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
    }

    public class Panel : FrameworkElement
    {
        public Panel()
        {
            Children = new ItemCollection(this);
        }

        public ItemCollection Children { get; private set; }

        internal override IEnumerable<FrameworkElement> Hijos
        {
            get { return Children.OfType<FrameworkElement>(); }
        }
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    /// <summary>
    /// Lista de elementos: los de Items, o los de ItemsSource hechos con ItemTemplate.
    /// </summary>
    public class ItemsControl : Control
    {
        private IEnumerable _itemsSource;
        private DataTemplate _itemTemplate;
        internal List<object> Origen = new List<object>();
        internal List<FrameworkElement> Generados = new List<FrameworkElement>();

        public ItemsControl()
        {
            Items = new ItemCollection(this);
        }

        public ItemCollection Items { get; private set; }

        public IEnumerable ItemsSource
        {
            get { return _itemsSource; }
            // ItemsSource is read only when set, because this stub does not listen for
            // INotifyCollectionChanged. Items added to an ObservableCollection afterwards get no
            // view, unlike in Silverlight's ItemsControl.
            set { _itemsSource = value; Generar(); }
        }

        public DataTemplate ItemTemplate
        {
            get { return _itemTemplate; }
            set { _itemTemplate = value; Generar(); }
        }

        internal override IEnumerable<FrameworkElement> Hijos
        {
            get { return Items.OfType<FrameworkElement>().Concat(Generados); }
        }

        /// <summary>
        /// Una vista por elemento de ItemsSource, con el elemento como contexto de datos.
        /// </summary>
        private void Generar()
        {
            Origen = _itemsSource == null ? new List<object>() : _itemsSource.Cast<object>().ToList();
            Generados = new List<FrameworkElement>();
            foreach (object item in Origen)
            {
                FrameworkElement vista = _itemTemplate != null ? _itemTemplate.LoadContent() : new TextBlock { Text = Convert.ToString(item) };
                vista.Parent = this;
                vista.DataContext = item;
                Generados.Add(vista);
            }
        }
    }

    public class ListBox : ItemsControl
    {
        /// <summary>
        /// Setting SelectedItem here raises no SelectionChanged, unlike Silverlight's ListBox.
        /// </summary>
        public object SelectedItem { get; set; }
    }

    /// <summary>
    /// Plantilla de XAML: cada LoadContent construye un árbol nuevo.
    /// </summary>
    public class DataTemplate
    {
        private readonly XElement _contenido;
        private readonly CargadorXaml _cargador;

        internal DataTemplate(XElement contenido, CargadorXaml cargador)
        {
            _contenido = contenido;
            _cargador = cargador;
        }

        public FrameworkElement LoadContent()
        {
            return (FrameworkElement)_cargador.Crear(_contenido);
        }
    }
}
