using System.Windows;
using FoodBalanceLibrary.Script;
using Microsoft.Phone.Controls;

namespace FoodBalance
{
    public partial class App : Application
    {
        /// <summary>
        /// Marco por el que navegan las páginas de la aplicación.
        /// </summary>
        public PhoneApplicationFrame RootFrame { get; private set; }

        public App()
        {
            InitializeComponent();
            // La semilla va antes de que nada toque GestionFoodBalance, que carga al primer uso.
            InitScript.run();
            RootFrame = new PhoneApplicationFrame();
            RootVisual = RootFrame;
        }
    }
}
