/*
 * Shows one diet. On navigation it binds the page to the diet whose Id matches the "id" query
 * parameter. It rebuilds the pivot with one item per day, each holding a ListBox of that day's
 * meals, and fills in the nutrition totals. Tapping a meal opens PivotPageFichaComida with that
 * meal's Id.
 */
using System;
using System.Collections.Generic;
using CoreLibrary.Datos.Modelo;
using FoodBalanceLibrary;
using FoodBalanceLibrary.Entidades;
using Microsoft.Phone.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Windows.Navigation;

namespace FoodBalance
{
    public partial class PivotPageFichaDieta : PhoneApplicationPage
    {
        public PivotPageFichaDieta()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            int id = int.Parse(NavigationContext.QueryString["id"]);
            Diet d = GestionFoodBalance.Instance.diets.First<Diet>(f => f.Id == id);
            DataContext = d;

            // The grid is indexed [day, meal], and the loops read NumDias rows of NumComidas
            // meals. For example, 7 days of 5 meals gives 7 pivot items with 5 entries each.
            Food[,] listaComidas = d.ComidasDeLaDieta;

            // OnNavigatedTo also runs when coming back to this page. Clearing first stops the day
            // items from being added a second time.
            PivotComidas.Items.Clear();
            for (int dia = 0; dia < d.NumDias; dia++)
            {
                PivotItem cabeceraDia = new PivotItem();
                // Days are shown counting from 1, so dia 0 appears as "Día 1".
                cabeceraDia.Header = "Día " + (dia + 1);
                ListBox lb = new ListBox();
                lb.ItemTemplate = plantillaComida;
                lb.Tap += new System.EventHandler<System.Windows.Input.GestureEventArgs>(lls_Tap);
                List<Food> lf = new List<Food>();
                for (int comida = 0; comida < d.NumComidas; comida++)
                    lf.Add(listaComidas[dia, comida]);
                
                lb.ItemsSource = lf;
                cabeceraDia.Content=lb;
                PivotComidas.Items.Add(cabeceraDia);
            }
            cargarValorNutricional();

        }
        private void cargarValorNutricional()
        {
            Diet d=(Diet)DataContext;
            // The positions are read as calories, proteins, carbohydrates, sugars, fats and
            // saturated fats. This order has to match the order of the array this call returns.
            int[] valoresNutricionales = d.devolverValorNutricional();
            TextBlockCalorias.Text = valoresNutricionales[0].ToString();
            TextBlockProteinas.Text = valoresNutricionales[1].ToString();
            TextBlockHidratos.Text = valoresNutricionales[2].ToString();
            TextBlockAzucares.Text = valoresNutricionales[3].ToString();
            TextBlockGrasas.Text = valoresNutricionales[4].ToString();
            TextBlockSaturadas.Text = valoresNutricionales[5].ToString();

        }
        protected void lls_Tap(object sender, EventArgs e)
        {
            ListBox listbox = (ListBox)sender;
            // SelectedItem is the meal just tapped. A tap on empty list space leaves it null or
            // unchanged; an empty meal is null too, and then there is no card to open.
            Food f=(Food)listbox.SelectedItem;
            if (f == null)
                return;
            NavigationService.Navigate(new Uri("/PivotPageFichaComida.xaml?id=" + f.Id.ToString(), UriKind.Relative));
        }
    }
}
