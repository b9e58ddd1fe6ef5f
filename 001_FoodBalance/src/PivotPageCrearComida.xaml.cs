using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CoreLibrary.Datos.Modelo;
using FoodBalanceLibrary;
using FoodBalanceLibrary.Entidades;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;

namespace FoodBalance
{
    public partial class PivotPageCrearComida : PhoneApplicationPage
    {
        private const string NombreDefecto = "Nombre Comida";

        public PivotPageCrearComida()
        {
            InitializeComponent();
            // Resumes the first food not yet finalised, so leaving the page keeps a draft. Only
            // when none exists is a new draft created.
            Food f=GestionFoodBalance.Instance.foods.FirstOrDefault(food => !food.Finalizada);
            if(f==null)
            {
                // The default name doubles as a marker; saving is refused while the name still
                // equals it.
                f = new Food(NombreDefecto);
                f.Finalizada = false;
                f.CreadaUsuario = true;
                
                // An empty path makes FileExists false in cargarImagen, so a new draft shows no
                // photo.
                f.Imagen = string.Empty;


            }
            DataContext = f;

            // These run after DataContext is set because both read the Food from it.
            cargarImagen();
            cargarNumeros();
        }
        private void cargarImagen()
        {
            using (IsolatedStorageFile isStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                Food f = (Food)DataContext;
                // A food with no stored photo leaves the Image empty and nothing is thrown.
                if (!isStore.FileExists(f.Imagen))
                {
                    return;
                }
                IsolatedStorageFileStream fileStream = isStore.OpenFile(f.Imagen, FileMode.Open, FileAccess.Read);
                WriteableBitmap bitmap = Microsoft.Phone.PictureDecoder.DecodeJpeg(fileStream);
                // Closed so that choosing another picture can overwrite the file.
                fileStream.Close();
                ImageImagen.Source = bitmap;
            }
        }
        /// <summary>
        /// Metodo que cuando el textbox pierda el foco guarda los datos que tiene introducidos
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Each TextBox is named "TextBox" plus its field, so stripping the prefix gives the
            // switch key. "Nombre" matches no case; its TwoWay binding already writes it back.
            string nombreTextBox = ((TextBox)sender).Name.Replace("TextBox", string.Empty);
            Food f=(Food)DataContext;
            bool error=true;
            int temporal = 0;
            switch (nombreTextBox)//Para no estar creando 1000TextBox he hecho que cada textbox siga la regla
            {                     //de llamarse comofoodTextBox por ejemplo TextBoxNombre
                                  //y con este quitatextbox pueda usar un swith
                case "Descripcion":
                    f.Descripcion["es"] = TextBoxDescripcion.Text;
                    break;
                case "Ingredientes":
                    f.Ingredientes["es"] = TextBoxIngredientes.Text;
                    break;
                case "Receta":
                    f.Receta["es"] = TextBoxReceta.Text;
                    break;
                case "Calorias":
                    f.Calorias = temporal;
                    break;
                case  "Proteinas":
                    f.Proteinas = temporal;
                    break;
                case "Hidratos":
                    f.HidratosDeCarbono = temporal;
                    break;
                case "Azucares":
                    f.Azucares = temporal;
                    break;
                case "Grasas":
                    f.Grasas = temporal;
                    break;
                case "Saturadas":
                    f.Saturadas = temporal;
                    break;
            }
            if (!error)
            {
                MessageBox.Show("Introduzca un número");
            }
        }
        /// <summary>
        /// Inicializa el multiselecionable con los atributos que tiene 
        /// y en caso de que el item estuviera marcado como true lo marcaria
        /// en el control
        /// </summary>
        private void MultiselectList_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Reads the brush from the placeholder item declared in XAML before Clear removes it.
            // This needs at least one item in the list, or Items[0] throws.
            Brush colorFuente=((MultiselectItem)ListaAtributos.Items[0]).Foreground;
            ListaAtributos.Items.Clear();
            // Selection mode is enabled before items are added so their checkboxes are shown.
            ListaAtributos.IsSelectionEnabled = true;//Dejar esto aqui es una exigencia del control
            Food f = (Food)DataContext;

            foreach (Atributo a in f.Atributos)
            {
                MultiselectItem msi = new MultiselectItem();
                // The item's state and SelectedItems are both set from the attribute's stored
                // value, so saved choices show as checked.
                msi.IsSelected = a.Valor;
                msi.Selected += new RoutedEventHandler(MultiselectItem_Selected);
                msi.Unselected += new RoutedEventHandler(MultiselectItem_Unselected);
                // The Spanish translation shown here is also what the Selected and Unselected
                // handlers match on to find the attribute. Two attributes with the same
                // translation would map to the first.
                msi.Content = a.devolverTraduccionPropiedad("es");
                msi.Foreground = colorFuente;
                msi.FontSize = 30;
                ListaAtributos.Items.Add(msi);
                if (a.Valor)
                {
                    ListaAtributos.SelectedItems.Add(msi);
                }
            }
        }
        /// <summary>
        /// Desmarca en la lista de atributos el que has desmarcado
        /// </summary>
        private void MultiselectItem_Unselected(object sender, RoutedEventArgs e)
        {
            Food f = (Food)DataContext;
            // Finds the attribute by the item's Spanish display text and clears its value.
            f.Atributos.FirstOrDefault(a => a.comprobarSiLaTraduccionPerteneceAEstaPropiedad(((MultiselectItem)sender).Content.ToString(), "es")).Valor = false;
        }
        /// <summary>
        /// Marca en la lista de atributos el que has marcado
        /// </summary>
        private void MultiselectItem_Selected(object sender, RoutedEventArgs e)
        {
            Food f = (Food)DataContext;
            // Finds the attribute by the item's Spanish display text and sets its value.
            f.Atributos.FirstOrDefault(a => a.comprobarSiLaTraduccionPerteneceAEstaPropiedad(((MultiselectItem)sender).Content.ToString(), "es")).Valor = true;
        }
        /// <summary>
        /// Abre el selector de fotos para escoger la imagen de la comida
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            PhotoChooserTask pct = new PhotoChooserTask();

            pct.Completed += new EventHandler<PhotoResult>(pct_Completed);
            pct.ShowCamera = true;
            // Asks the chooser for a 100 by 100 image.
            pct.PixelHeight = 100;
            pct.PixelWidth = 100;
           
            // Launch the Photo Chooser.
            pct.Show();
        }
        /// <summary>
        /// Guarda la foto escogida en el almacenamiento y la muestra
        /// </summary>
        void pct_Completed(object sender, PhotoResult e)
        {
            
            Food food=(Food)DataContext;
            if (e.TaskResult == TaskResult.OK)
            {
                // The file name is "f" plus the food id, for example "f12" for id 12. Each food
                // has one photo file, and choosing again overwrites it.
                food.Imagen = "f" + food.Id.ToString();
                byte[] data = new byte[1024];

                IsolatedStorageFile isStore = IsolatedStorageFile.GetUserStoreForApplication();
                using (isStore)
                {
                    using (var isoStream = new IsolatedStorageFileStream(food.Imagen, FileMode.Create, isStore))
                    {
                        int readCount;
                        // Copies the chosen photo in 1024-byte chunks until Read returns 0.
                        while ((readCount = e.ChosenPhoto.Read(data, 0, data.Length)) > 0)
                        {
                            isoStream.Write(data, 0, readCount);
                        }
                    }
                    // Reopens the saved file so the preview shows exactly what was stored.
                    IsolatedStorageFileStream fileStream = isStore.OpenFile(food.Imagen, FileMode.Open, FileAccess.Read);

                    WriteableBitmap bitmap = Microsoft.Phone.PictureDecoder.DecodeJpeg(fileStream);
                    fileStream.Close();
                    ImageImagen.Source = bitmap;
                }
            } 
        }
        /// <summary>
        /// Finazliza la creacion de la comida avisando de que ya no es editable
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Finalising is blocked while the name is still the default.
            if (((Food)DataContext).Nombre == NombreDefecto)
            {
                MessageBox.Show("Debe cambiarle el nombre para poder continuar");
            }
            else if(MessageBox.Show("Si, guarda no podrá seguir modificando la comida, ¿Desea continuar?","Atención",MessageBoxButton.OKCancel)==MessageBoxResult.OK)
            {
            ((Food)DataContext).Finalizada = true;
            }
        }
        /// <summary>
        /// Guarda el numero cuando se ha acabado de seleccionar
        /// </summary>
        private void LoopingSelectorProteinas_ManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
            Food f=(Food)DataContext;
            Microsoft.Phone.Controls.Primitives.LoopingSelector ls = (Microsoft.Phone.Controls.Primitives.LoopingSelector)sender;
            NumbersDataSource ns = ((NumbersDataSource)ls.DataSource);
            // Each selector is named "LoopingSelector" plus the Food property it edits, so
            // stripping the prefix gives the switch key. Renaming a selector in XAML without
            // matching a case here silently stops it saving.
            string nombrePropiedad = ((Control)sender).Name.Replace("LoopingSelector", string.Empty);
            switch (nombrePropiedad)
            {
                case "Proteinas":
                    f.Proteinas=(int)ns.SelectedItem;
                    break;
                case "Calorias":
                    f.Calorias=(int)ns.SelectedItem;
                    break;
                case "HidratosDeCarbono":
                    f.HidratosDeCarbono=(int)ns.SelectedItem;
                    break;
                case "Azucares":
                    f.Azucares=(int)ns.SelectedItem;
                    break;
                case "Grasas":
                    f.Grasas=(int)ns.SelectedItem;
                    break;
                case "Saturadas":
                    f.Saturadas=(int)ns.SelectedItem;
                    break;
            }
        }
        /// <summary>
        /// Carga los numeros que haya en la comida en el selector numerico
        /// </summary>
        private void cargarNumeros()
        {
            // Loads the food's stored values into the selectors; guardarNumeros reads them back.
            Food f=(Food)DataContext;
            ((NumbersDataSource)LoopingSelectorCalorias.DataSource).SelectedItem=f.Calorias;
            ((NumbersDataSource)LoopingSelectorProteinas.DataSource).SelectedItem=f.Proteinas;
            ((NumbersDataSource)LoopingSelectorHidratosDeCarbono.DataSource).SelectedItem=f.HidratosDeCarbono;
            ((NumbersDataSource)LoopingSelectorAzucares.DataSource).SelectedItem=f.Azucares;
            ((NumbersDataSource)LoopingSelectorGrasas.DataSource).SelectedItem=f.Grasas;
            ((NumbersDataSource)LoopingSelectorSaturadas.DataSource).SelectedItem=f.Saturadas;
        }
        /// <summary>
        /// Guarda los numeros de el numericselector
        /// </summary>
        private void guardarNumeros()
        {
            Food f=(Food)DataContext;
            f.Calorias=(int)((NumbersDataSource)LoopingSelectorCalorias.DataSource).SelectedItem;
            f.Proteinas=(int)((NumbersDataSource)LoopingSelectorProteinas.DataSource).SelectedItem;
            f.HidratosDeCarbono=(int)((NumbersDataSource)LoopingSelectorHidratosDeCarbono.DataSource).SelectedItem;
            f.Azucares=(int)((NumbersDataSource)LoopingSelectorAzucares.DataSource).SelectedItem;
            f.Grasas=(int)((NumbersDataSource)LoopingSelectorGrasas.DataSource).SelectedItem;
            f.Saturadas=(int)((NumbersDataSource)LoopingSelectorSaturadas.DataSource).SelectedItem;
        }
        /// <summary>
        /// ULTRA TRUCO PARA GUARDAR LOS NUMEROS 
        /// Al cambio de ltem del control guarda los numeros, y al llamar a guardar numeros
        /// el selecteditem aun no está definido y en el control pueden pasarse valores extraños
        /// por otro lado a este metodo le entra el valor real del nuevo ssitem por lo cual para guardar
        /// los numeros en la comida solo se llamara alo anterior y para cargar solo al metodo guardar
        ///  :D
        /// </summary>
        private void PivotMain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Saves the selector values only when the page being left is the nutrition item.
            // BeginInvoke defers the save until the selection change has finished, so each
            // selector's SelectedItem holds the value the user picked. The statement below this
            // condition is its body.
            if (e.RemovedItems.Count > 0 && e.RemovedItems[0]!=null && e.RemovedItems[0].Equals(PivotItemValorNutricional))

            Dispatcher.BeginInvoke(guardarNumeros);
        }
    }
    

}
