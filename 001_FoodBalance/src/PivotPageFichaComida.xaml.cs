/*
 * Shows one meal's card. Each time the page is navigated to, it reads the "id" query parameter and
 * binds the page to the first meal in GestionFoodBalance.Instance.foods with that Id. It then
 * loads that meal's picture from isolated storage. cargarImagen must run after DataContext is set,
 * because it takes the file name from the bound meal.
 */
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using FoodBalanceLibrary;
using FoodBalanceLibrary.Entidades;
using Microsoft.Phone.Controls;
using System.Windows.Navigation;



namespace FoodBalance
{
    public partial class PivotPageFichaComida : PhoneApplicationPage
    {
        public PivotPageFichaComida()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            int id = int.Parse(NavigationContext.QueryString["id"]);
            DataContext = GestionFoodBalance.Instance.foods.First<Food>(f => f.Id == id);
            cargarImagen();
        }
        /// <summary>
        /// Metodo que carga la imagen en la vista si existe en el almacenamiento
        /// </summary>
        private void cargarImagen()
        {
            using (IsolatedStorageFile isStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                Food f=(Food)DataContext;
                // When no file with that name exists, the Image keeps whatever source it already
                // had.
                if(!isStore.FileExists(f.Imagen))
                {
                    return;
                }
                IsolatedStorageFileStream fileStream = isStore.OpenFile(f.Imagen, FileMode.Open, FileAccess.Read);

                WriteableBitmap bitmap = Microsoft.Phone.PictureDecoder.DecodeJpeg(fileStream);
                fileStream.Close();
                Image.Source = bitmap;
            }
        }
        private void TextBlock_Loaded(object sender, RoutedEventArgs e)
        {
        }

    }
}
