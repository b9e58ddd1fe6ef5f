using System;
using System.Windows.Controls;
using Microsoft.Phone.Controls.Primitives;

namespace FoodBalance
{
    /// <summary>
    /// Fuente de números enteros, de 0 en adelante, para los LoopingSelector.
    /// </summary>
    public class NumbersDataSource : ILoopingSelectorDataSource
    {
        private int _seleccionado;

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        /// <summary>
        /// El número elegido, un int; al cambiarlo se avisa con SelectionChanged.
        /// </summary>
        public object SelectedItem
        {
            get { return _seleccionado; }
            set
            {
                object anterior = _seleccionado;
                _seleccionado = (int)value;
                if (SelectionChanged != null)
                    SelectionChanged(this, new SelectionChangedEventArgs(new[] { anterior }, new[] { value }));
            }
        }
    }
}
