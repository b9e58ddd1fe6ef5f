using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using System.Collections.Generic;
using CoreLibrary.Datos.Modelo;
using System.Linq;

namespace CoreLibrary.Datos.Almacen
{
    /// <summary>
    /// Stores each table as a separate XML file in the application's isolated storage, one
    /// serialized List&lt;T&gt; per file, and rewrites the whole file on every insert or update.
    /// </summary>
    public class DatosXML:IModeloReader
    {
        private string _cadConexion;
        
        #region Rutas de ficheros
        private string ELEMENTOS;
        private string CATEGORIA;
        private string DIRECCION;
        private string IDIOMA;
        private string PROPIEDAD;
        private string TRADUCCIONPROPIEDAD;
        private string VALORESEP;
        private string CATEGORIAPROPIEDAD;
        #endregion

        #region Constructor
        public DatosXML(string cadena)
        {
            // The paths are built by appending a fixed name to this string, so the same string
            // always maps to the same set of eight files.
            _cadConexion = cadena;
            ELEMENTOS = _cadConexion + @"\Elementos";
            CATEGORIA = _cadConexion + @"\Categoria";
            CATEGORIAPROPIEDAD = _cadConexion + @"\CategoriaPropiedad";
            DIRECCION = _cadConexion + @"\Direccion";
            IDIOMA = _cadConexion + @"\Idioma";
            PROPIEDAD = _cadConexion + @"\Propiedad";
            TRADUCCIONPROPIEDAD = _cadConexion + @"\TraduccionPropiedad";
            VALORESEP = _cadConexion + @"\ValoresEP";
        }
        #endregion

        #region Metodos privados
        //Recoge la lista de ControladorBases de sus ficheros, si no existe la crea
        private List<T> getCBases<T>(string path) where T:ControladorBase
        {
            // Turns a missing file into an empty list, so the cargar methods never return null
            // even before any record has been saved.
            List<T> cBases = cargarDesdeUnFichero<T>(path);
            if (cBases == null)
                cBases = new List<T>();
            return cBases;
        }

        //Cambiar el ControladorBase con el Id comparado
        private void modificarCbase<T>(T cbase, string path) where T:ControladorBase
        {
            // Unlike getCBases, this does not guard against a missing file, and First throws if no
            // stored record has the same Id as the one passed in.
            var cBases = cargarDesdeUnFichero<T>(path);
            var almacenado = cBases.First(c => c.Id == cbase.Id);
            // Swaps the record in place so its position in the file is kept; Equals is not
            // overridden here, so IndexOf finds the same reference First returned.
            cBases[cBases.IndexOf(almacenado)] = cbase;
            listaAFichero(cBases, path);
        }

        //Insertar el ControladorBase en el ultimo lugar de su lista. En el caso de que no se envie la lista, la recalcula, lo que empeora
        //el rendimiento.
        private void insertarCBase<T>(T cBase, string path, List<T> cBases = null) where T:ControladorBase
        {
            // A list the caller passes in is written as the whole file contents, so it must
            // already hold every stored record or the others are lost.
            if (cBases == null)
                cBases = cargarDesdeUnFichero<T>(path);
            if (cBases == null)
                cBases = new List<T>();
            //Añadimos el elemento a la lista
            cBases.Add(cBase);
            listaAFichero(cBases, path);
        }
        #endregion
        #region Metodos de Fichero
        public void listaAFichero<T>(List<T> lista, string path) where T : ControladorBase
        {
            var iso = IsolatedStorageFile.GetUserStoreForApplication();
            // Deleting first means that if serialization fails below, the previous contents are
            // gone and the table reads back as missing, that is empty.
            if(iso.FileExists(path))
                iso.DeleteFile(path);            
            using( var ficheroIso = iso.OpenFile(path, FileMode.Create)) {
                XmlSerializer ser = new XmlSerializer(typeof(List<T>));
                ser.Serialize(ficheroIso, lista);
            }
        }

        public List<T> cargarDesdeUnFichero<T>(string path) where T:ControladorBase
        {
            var iso = IsolatedStorageFile.GetUserStoreForApplication();
            // Null, not an empty list, signals that the table has never been written; getCBases
            // and insertarCBase rely on that distinction.
            if (!iso.FileExists(path))
                return null;
            List<T> elementos = new List<T>();
            using (var ficheroIso = iso.OpenFile(path, FileMode.Open))
            {
                XmlSerializer ser = new XmlSerializer(typeof(List<T>));
                elementos = (List<T>)ser.Deserialize(ficheroIso);
            }
            return elementos;
        }
        #endregion
        #region Metodosheredados
        //Carga los elementos de su archivo, si no existe lo crea
        List<Elemento> IModeloReader.cargarElemento()
        {
            return getCBases<Elemento>(ELEMENTOS);
        }
        //Carga las propiedades de su archivo, si no existe lo crea
        List<Propiedad> IModeloReader.cargarPropiedades()
        {
            return getCBases<Propiedad>(PROPIEDAD);
        }
        //Carga las categorias de su archivo, si no existe lo crea
        List<Categoria> IModeloReader.cargarCategoria()
        {
            return getCBases<Categoria>(CATEGORIA);
        }
        //Carga los valores de su archivo, si no existe lo crea
        List<ValoresEP> IModeloReader.cargarValoresEP()
        {
            return getCBases<ValoresEP>(VALORESEP);
        }
        //Carga los idiomas de su archivo, si no existe lo crea
        List<Idioma> IModeloReader.cargarIdioma()
        {
            return getCBases<Idioma>(IDIOMA);
        }
        //Carga las CategoriaPropiedad de su archivo, si no existe lo crea
        List<CategoriaPropiedad> IModeloReader.cargarCategoriaPropiedad()
        {
            return getCBases<CategoriaPropiedad>(CATEGORIAPROPIEDAD);
        }
        //Carga las TraduccionPropiedad de su archivo, si no existe lo crea
        List<TraduccionPropiedad> IModeloReader.cargarTraduccionPropiedad()
        {
            return getCBases<TraduccionPropiedad>(TRADUCCIONPROPIEDAD);
        }
        //Carga las Direccion de su archivo, si no existe lo crea
        List<Direccion> IModeloReader.cargarDireccion()
        {
            return getCBases<Direccion>(DIRECCION);
        }

        //Inserta un idioma
        void IModeloReader.nuevoIdioma(Idioma i)
        {
            insertarCBase(i, IDIOMA);
        }
        //Inserta un elemento
        void IModeloReader.nuevoElemento(Elemento elemento)
        {
            insertarCBase(elemento, ELEMENTOS);
        }
        //Inserta una propiedad
        void IModeloReader.nuevaPropiedad(Propiedad propiedad)
        {
            insertarCBase(propiedad, PROPIEDAD);
        }
        //Inserta una categoria
        void IModeloReader.nuevoCategoria(Categoria categoria)
        {
            insertarCBase(categoria, CATEGORIA);
        }
        //Inserta una union CategoriaPropiedad
        void IModeloReader.nuevaCategoriaPropiedad(CategoriaPropiedad categoriaPropiedad)
        {
            insertarCBase(categoriaPropiedad, CATEGORIAPROPIEDAD);
        }
        //Inserta una TraduccionPropiedad
        void IModeloReader.nuevaTraduccionPropiedad(TraduccionPropiedad traduccionPropiedad)
        {
            insertarCBase(traduccionPropiedad, TRADUCCIONPROPIEDAD);
        }
        //Inserta un valoresEP
        void IModeloReader.nuevaValoresEP(ValoresEP vep)
        {
            insertarCBase(vep, VALORESEP);
        }
        //Inserta una direccion
        void IModeloReader.nuevaDireccion(Direccion direccion)
        {
            insertarCBase(direccion, DIRECCION);
        }





        //Actualiza el elemento en la base de datos
        void IModeloReader.actualizarElemento(Elemento elemento)
        {
            modificarCbase(elemento, ELEMENTOS);
        }
        //Actualiza la propiedad en la base de datos
        void IModeloReader.actualizarPropiedad(Propiedad propiedad)
        {
            modificarCbase(propiedad, PROPIEDAD);
        }
        //Actualiza la categoria en la base de datos
        void IModeloReader.actualizarCategoria(Categoria categoria)
        {
            modificarCbase(categoria, CATEGORIA);
        }
        //Actualiza la traduccion de la base de datos
        void IModeloReader.actualizarTraduccionPropiedad(TraduccionPropiedad traduccionPropiedad)
        {
            modificarCbase(traduccionPropiedad, TRADUCCIONPROPIEDAD);
        }
        //Actualiza el valor EP de la base de datos
        void IModeloReader.actualizarValoresEP(ValoresEP vep)
        {
            modificarCbase(vep, VALORESEP);
        }
        //Actualiza la direccion de la base de datos
        void IModeloReader.actualizarDireccion(Direccion direccion)
        {
            modificarCbase(direccion, DIRECCION);
        }
        #endregion
    }
}
