using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Navigation;
using FoodBalanceLibrary;
using FoodBalanceLibrary.Entidades;
using Microsoft.Phone.Controls;

namespace FoodBalance
{
    /// <summary>
    /// Página de inicio: las comidas y dietas finalizadas, y el paso a crear otras.
    /// </summary>
    public partial class MainPage : PhoneApplicationPage
    {
        public MainPage()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // Se vuelve a leer cada vez que se muestra, para que aparezca lo que se acaba de guardar.
            ListaComidas.ItemsSource = GestionFoodBalance.Instance.foods.Where(f => f.Finalizada).ToList();
            ListaDietas.ItemsSource = GestionFoodBalance.Instance.diets.Where(d => d.Finalizada).ToList();
        }

        private void ListaComidas_Tap(object sender, GestureEventArgs e)
        {
            Food f = (Food)ListaComidas.SelectedItem;
            // Un toque en el hueco de la lista, sin nada elegido, no abre nada.
            if (f == null)
                return;
            NavigationService.Navigate(new Uri("/PivotPageFichaComida.xaml?id=" + f.Id.ToString(), UriKind.Relative));
        }

        private void ListaDietas_Tap(object sender, GestureEventArgs e)
        {
            Diet d = (Diet)ListaDietas.SelectedItem;
            if (d == null)
                return;
            NavigationService.Navigate(new Uri("/PivotPageFichaDieta.xaml?id=" + d.Id.ToString(), UriKind.Relative));
        }

        private void ButtonNuevaComida_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/PivotPageCrearComida.xaml", UriKind.Relative));
        }

        private void ButtonNuevaDieta_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/PivotPageCrearDieta.xaml", UriKind.Relative));
        }
    }
}
