using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Windows.Threading;
using System.Windows.Media;
using FoodBalanceLibrary.Entidades;
using FoodBalanceLibrary;

namespace FoodBalance
{
    public partial class PivotPageCrearDieta : PhoneApplicationPage
    {
        /// <summary>
        /// Placeholder name given to a new diet; the diet cannot be locked while its name still
        /// equals this value.
        /// </summary>
        private const string NombreDefecto = "Nombre Dieta";
        // Constructor
        public PivotPageCrearDieta()
        {
            InitializeComponent();

            List<Diet> dietas = GestionFoodBalance.Instance.diets;
            // Resumes the first diet not yet locked, so only one diet is under construction at a
            // time; a new one is created only when none is pending.
            Diet dieta = dietas.Where(f => f.Finalizada == false).FirstOrDefault(); //dieta no completada
            if (dieta == null) //nueva dieta
            {
                dieta = new Diet(NombreDefecto);
                dieta.Finalizada = false;//dieta no completada
                dieta.CreadaUsuario = true;
            }

            DataContext = dieta;
            ((NumbersDataSource)LoopingSelectorDias.DataSource).SelectedItem = dieta.NumDias;
            ((NumbersDataSource)LoopingSelectorComidas.DataSource).SelectedItem = dieta.NumComidas;
            // Deferred to the dispatcher so the food pivots are built after construction, once the
            // page and ListaAtributos exist.
            Dispatcher.BeginInvoke(crearPivotsComida);
        }
        /// <summary>
        /// Rebuilds one pivot per day, each holding every finished food, with the foods already in
        /// that day's row of ComidasDeLaDieta pre-ticked. Example: NumDias 3 and NumComidas 2 read
        /// cells [0..2, 0..1].
        /// </summary>
        private void crearPivotsComida()
        {
            //me guardo todas las comidas
            PivotComidas.Items.Clear();
           
           
            // Runs again after days or meals change, so the pivots are cleared first to avoid
            // duplicates.
            Diet dieta = (Diet)DataContext;
            Food[,] comidas = dieta.ComidasDeLaDieta;

            for (int i = 0; i < dieta.NumDias; i++)
            {
                //Creo un pivotItem que almacenara cada dia de la dieta

                        PivotItem pivotItem = new PivotItem();
                        // The day number is parsed back out of this header in guardarElementos, so
                        // the "Dia " prefix and the 1-based number must stay in step with it.
                        pivotItem.Header = "Dia " + (i + 1);//Numero de dia =  i + 1

                        List<Food> comidasDia = new List<Food>();
                        // Reads NumComidas cells of the row; the matrix must be at least NumDias
                        // by NumComidas or this indexing throws.
                        for (int j = 0; j < dieta.NumComidas; j++)
                            comidasDia.Add(comidas[i, j]);

                        //metemos las comidas + sugeridas por dia
                        MultiselectList lb = new MultiselectList();
                        // Copies the look of the attribute list so every day list matches it.
                        lb.Background = ListaAtributos.Background;
                        lb.Foreground = ListaAtributos.Foreground;
                        lb.BorderBrush = ListaAtributos.BorderBrush;
                        lb.OpacityMask = ListaAtributos.OpacityMask;

                    foreach (Food f in GestionFoodBalance.Instance.foods.Where(f => f.Finalizada))
                        {
                            MultiselectItem msi = new MultiselectItem();
                            msi.Content = f.Nombre;
                            // Contains compares the Food references, so a food is pre-ticked only
                            // when the matrix holds that same instance.
                            msi.IsSelected = comidasDia.Contains(f);
                            msi.Selected += new RoutedEventHandler(msi_Selected);
                            msi.Unselected += new RoutedEventHandler(msi_Unselected);
                            msi.FontSize = 30;
                                                       
                        try
                            {
                                lb.Items.Add(msi);
                            }
                            catch (Exception)
                            {
                            }

                            // IsSelected alone does not put the item into the list's
                            // SelectedItems, so it is added here so the tick is drawn.
                            if (msi.IsSelected)
                                lb.SelectedItems.Add(msi);
                        }

                        pivotItem.Content = lb;
                        PivotComidas.Items.Add(pivotItem);
                    }
                

            }
        
        /// <summary>
        /// Enforces at most NumComidas ticked foods per day; the extra tick is undone and the user
        /// is warned.
        /// </summary>
        protected void msi_Selected(object sender, EventArgs e)
        {
            MultiselectItem msi = (MultiselectItem)sender;
            MultiselectList lb = (MultiselectList)msi.Parent;
            Diet dieta = (Diet)DataContext;
            // Compared with equality, so this relies on the count never exceeding NumComidas.
            if (lb.SelectedItems.Count == dieta.NumComidas)
            {
                msi.IsSelected = false;
                lb.SelectedItems.Remove(msi);
                MessageBox.Show("No puede seleccionar más comidas por día, deseleccione alguna o incremente el número de comidas por día");
            }
            else
            {
                guardarElementos(msi);
            }
        }

        /// <summary>
        /// Looks up the foods ticked in the day's list by their displayed names, so names must be
        /// unique, and writes them in the list's order into the matrix row of the day whose pivot
        /// holds the item.
        /// </summary>
        private void guardarElementos(MultiselectItem msi)
        {

            #region guarda los items del multiselectItem (Comidas) en los huecos correspondientes de la matriz de la Comida

            Diet dieta = (Diet)DataContext;
            Food[,] comidas = dieta.ComidasDeLaDieta;
            MultiselectList lb = (MultiselectList)msi.Parent;
            PivotItem piCurrent = (PivotItem)lb.Parent;
            // Header "Dia 2" gives row index 1.
            int diaActual = int.Parse(piCurrent.Header.ToString().Replace("Dia ", string.Empty)) - 1;

            // IsSelected already holds the new state of the item just toggled; SelectedItems does not.
            List<MultiselectItem> marcados = lb.Items.OfType<MultiselectItem>().Where(m => m.IsSelected).ToList();
            //repasamos las comidas
            for (int i = 0; i < dieta.NumComidas; i++)
            {

                //guardamos en la matriz de la dieta (a nivel persistente el plato seleccionado para el dia y comida actual)
                Food f = (i < marcados.Count) ? GestionFoodBalance.Instance.foods.FirstOrDefault(a => a.Nombre.Equals(marcados[i].Content.ToString())) : null;
                // Meal i gets the i-th ticked food; the meals left over stay empty (id 0).
                comidas[diaActual, i] = f;
            }

            //guardamos
            dieta.ComidasDeLaDieta = comidas;
           
            #endregion

        }

        /// <summary>
        /// Writes the matrix before the item is removed from the list's selection.
        /// </summary>
        protected void msi_Unselected(object sender, EventArgs e)
        {
            MultiselectItem msi = (MultiselectItem)sender;

            guardarElementos(msi);
            MultiselectList lb = (MultiselectList)msi.Parent;
            msi.IsSelected = false;
            lb.SelectedItems.Remove(msi);
        }

        protected void lb_Tap(object sender, EventArgs e)
        {
            ListBox lb = (ListBox)sender;
            Food food = (Food)lb.SelectedItem;
            NavigationService.Navigate(new Uri("/PivotPageFichaComida.xaml?id=" + food.Id.ToString(), UriKind.Relative));
        }

        #region lector de cajas de texto
        /// <summary>
        /// Dispatches on the control name with "TextBox" stripped, so names such as
        /// TextBoxDescripcion decide which diet field is written.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox txt = (TextBox)sender;
            //hay que comprobar cual pierde el foco, es para eso que se ponen nombre con  la parte de la clase (p.e. Tag,Contengo)
            string txtClase = txt.Name.Replace("TextBox", string.Empty);
            Diet diet = (Diet)DataContext;
            bool esNumero = true;
            // The day and meal cases parse the typed text into valor; text that is not a number
            // keeps the count and shows a warning.
            int valor = 0;


            switch (txtClase)
            {
                #region textbox de Descripcion
                case "Descripcion":
                    // Only the Spanish description is written.
                    diet.Descripcion["es"] = TextBoxDescripcion.Text;
                    break;
                    #endregion
                #region textbox de Numero de dias
                case "NumDia":
                    esNumero = int.TryParse(txt.Text, out valor);
                    if (esNumero)
                        diet.NumDias = valor;
                    // Pivots are rebuilt after the count changes, through the dispatcher, so the
                    // rebuild runs once this handler has finished.
                    Dispatcher.BeginInvoke(crearPivotsComida);
                    break;
                    #endregion
                #region textbox de Numero de comidas
                case "NumComida":
                    esNumero = int.TryParse(txt.Text, out valor);
                    if (esNumero)
                        diet.NumComidas = valor;
                    Dispatcher.BeginInvoke(crearPivotsComida);
                    break;
                    #endregion
            }

            if (!esNumero)
                MessageBox.Show("Introduzca un número");
        }
        #endregion

        /// <summary>
        /// Rebuilds the attribute list from the diet; the item defined in XAML is read first only
        /// to borrow its text brush, so the list must start with at least one item.
        /// </summary>
        private void MultiselectList_Loaded(object sender, RoutedEventArgs e)
        {
            //obtenemos el color de fuente de los textos
            Brush brush = ((MultiselectItem)ListaAtributos.Items[0]).Foreground;
            ListaAtributos.Items.Clear();
            ListaAtributos.IsSelectionEnabled = true;

            //me guardo la dieta
            Diet diet = (Diet)DataContext;
            MultiselectItem msi;

            //recorremos todos los atributos
            foreach (Atributo atributo in diet.Atributos)
            {
                //creo un multiselectitem con su fuente y contenido
                msi = new MultiselectItem();
                // Setting the tick before the handlers are attached keeps the initial state from
                // writing back to the diet.
                msi.IsSelected = atributo.Valor; //selecciono o no si el valor es false o true
                msi.Selected += new RoutedEventHandler(MultiselectItem_Selected);//si lo seleccionan hay que guardarlo
                msi.Unselected += new RoutedEventHandler(MultiselectItem_Unselected);//si lo deselecciona hay que modificarlo de la dieta si estba seleccionado
                msi.Content = atributo.devolverTraduccionPropiedad("es");
                msi.Foreground = brush;
                msi.FontSize = 30;
                ListaAtributos.Items.Add(msi);
                if (atributo.Valor)//guardamos en la lista de seleccionados de la multiselectlist el item para que lo pinte
                    ListaAtributos.SelectedItems.Add(msi);
            }
        }

        /// <summary>
        /// Finds the attribute whose Spanish translation equals the item text; a text that matches
        /// no attribute makes FirstOrDefault return null and throws.
        /// </summary>
        private void MultiselectItem_Unselected(object sender, RoutedEventArgs e)
        {
            //obtengo la dieta actual y el item seleccionado
            Diet dieta = (Diet)DataContext;
            MultiselectItem msi = (MultiselectItem)sender;
            //le cambio el valor del atributo al valor false
            dieta.Atributos.FirstOrDefault(a => a.comprobarSiLaTraduccionPerteneceAEstaPropiedad(msi.Content.ToString(), "es")).Valor = false;
        }

        private void MultiselectItem_Selected(object sender, RoutedEventArgs e)
        {
            //obtengo la dieta actual y el item seleccionado
            Diet dieta = (Diet)DataContext;
            MultiselectItem msi = (MultiselectItem)sender;
            //le cambio el valor del atributo al valor true
            dieta.Atributos.FirstOrDefault(a => a.comprobarSiLaTraduccionPerteneceAEstaPropiedad(msi.Content.ToString(), "es")).Valor = true;
        }

        /// <summary>
        /// Locks the diet only once it has been renamed from the placeholder and the user confirms;
        /// after Finalizada is set the constructor no longer resumes it.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            Diet dieta = (Diet)DataContext;
            if (dieta.Nombre == NombreDefecto)
            {
                MessageBox.Show("Debe cambiarle el nombre para poder continuar");
            }
            else
            {
                MessageBoxResult result =
                    MessageBox.Show("Si, guarda no podrá seguir modificando la dieta, ¿Desea continuar?",
                                    "Atención",
                                    MessageBoxButton.OKCancel);

                //si se elige si
                if (result == MessageBoxResult.OK)
                {
                    ((Diet)DataContext).Finalizada = true;//si ya ha generado la lista de comidas
                }
            }
        }

        /// <summary>
        /// Takes days and meals from the looping selectors and rebuilds the day pivots. The message
        /// is shown before the dispatched rebuild has run.
        /// </summary>
        private void ButtonGenerar(object sender, RoutedEventArgs e)
        {
            Diet diet = (Diet)DataContext;

                diet.NumDias = (int)((NumbersDataSource)LoopingSelectorDias.DataSource).SelectedItem;
                diet.NumComidas = (int)((NumbersDataSource)LoopingSelectorComidas.DataSource).SelectedItem;

                Dispatcher.BeginInvoke(crearPivotsComida);
                MessageBox.Show("Se han generado los huecos para dias y comidas correctamente");
        }
    }

}
