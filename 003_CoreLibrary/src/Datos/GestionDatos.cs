/*
 * Keeps an in-memory copy of every table read from the IModeloReader that Config.OrigenDeDatos
 * supplies, and writes changes both to that reader and to the copies. A single instance is built
 * when the class is first used. Its constructor picks the data source and then loads every list,
 * so the source has to be set before cargar runs. Two dictionaries index the ValoresEP rows by
 * element Id and by property Id, and the modify and save methods keep them in step with Valores.
 * The devolverProximoId methods hand out new Ids computed from the loaded lists.
 */
using CoreLibrary.Datos.Modelo;
using CoreLibrary.Datos;
using System.Collections.Generic;
using System.Linq;

namespace CoreLibrary.Datos
{
    /// <summary>
    /// Clase "tocho" responsable del almacenaje de toda la información que se encuentra en la 
    /// base de datos. Proporciona metodos para la consulta a todas las tablas de la base de datos.
    /// </summary>
    public sealed class GestionDatos
    {
        /// <summary>
        /// Built by the static field initializer, and loading happens inside the constructor, so a
        /// failure while loading surfaces as a TypeInitializationException on first use of the
        /// class.
        /// </summary>
        private static readonly GestionDatos instance = new GestionDatos();

        /// <summary>
        /// Maps each element Id to the ValoresEP rows with that IdElemento. It is built in cargar
        /// and extended by guardarElemento and guardarValorPropiedad.
        /// </summary>
        private Dictionary<int, List<ValoresEP>> _tablaElementosValoresEP;

        public Dictionary<int, List<ValoresEP>> TablaElementosValoresEP
        {
            get { return _tablaElementosValoresEP; }
        }
        /// <summary>
        /// Maps each property Id to its ValoresEP rows in the same way, extended by
        /// guardarPropiedad and guardarValorPropiedad.
        /// </summary>
        private Dictionary<int, List<ValoresEP>> _tablaPropiedadesValoresEP;

        public Dictionary<int, List<ValoresEP>> TablaPropiedadesValoresEP
        {
            get { return _tablaPropiedadesValoresEP; }
        }
        private List<Idioma> __idiomas;
        private List<Elemento> __elementos;
        private List<Propiedad> __propiedades;
        private List<TraduccionPropiedad> __traducciones;
        private List<ValoresEP> __valores;
        private List<Categoria> __categoria;
        private List<CategoriaPropiedad> __categoriaPropiedad;
        private List<Direccion> __direcciones;

        public List<Direccion> Direcciones
        {
            get { return __direcciones; }
            set { __direcciones = value; }
        }

        public List<CategoriaPropiedad> CategoriaPropiedad
        {
            get { return __categoriaPropiedad; }
        }


        public List<Categoria> Categorias
        {
            get { return __categoria; }
            set { __categoria = value; }
        }

        public List<Idioma> Idiomas
        {
            get { return __idiomas; }
        }

        public List<Elemento> Elementos
        {
            get { return __elementos; }
        }

        public List<Propiedad> Propiedades
        {
            get { return __propiedades; }
        }

        public List<TraduccionPropiedad> Traducciones
        {
            get { return __traducciones; }
        }

        public List<ValoresEP> Valores
        {
            get { return __valores; }
        }

        private IModeloReader _iModelo;

        private GestionDatos() 
        {
            inicializar();
            cargar();
        }

        public static GestionDatos Instance
        {
            get { return instance; }
        }

        private void inicializar()
        {
            // The source is chosen once here, and every later cargar call reuses it.
            _iModelo = Config.OrigenDeDatos();
        }

        public Categoria this[string categoria]
        {
            get
            {
                // Uses an exact, case-sensitive match on Nombre and returns null when no category
                // has that name.
                return Categorias.FirstOrDefault(c => c.Nombre.Equals(categoria));
            }
        }

        /// <summary>
        /// Replaces every list with a fresh load from the source, then rebuilds both indexes from
        /// the new Valores.
        /// </summary>
        public void cargar()
        {
            __idiomas = _iModelo.cargarIdioma();
            __elementos = _iModelo.cargarElemento();
            __propiedades = _iModelo.cargarPropiedades();
            __traducciones = _iModelo.cargarTraduccionPropiedad();
            __valores = _iModelo.cargarValoresEP();
            __categoria = _iModelo.cargarCategoria();
            __categoriaPropiedad = _iModelo.cargarCategoriaPropiedad();
            __direcciones = _iModelo.cargarDireccion();

            _tablaElementosValoresEP = new Dictionary<int, List<ValoresEP>>();
            // Each element gets a key even when it has no values, so a lookup by any loaded
            // element Id succeeds. A duplicate element Id makes Dictionary.Add throw
            // ArgumentException.
            foreach (var elemento in Elementos)
                _tablaElementosValoresEP.Add(elemento.Id, Valores.Where(v => v.IdElemento == elemento.Id).ToList());

            _tablaPropiedadesValoresEP = new Dictionary<int, List<ValoresEP>>();
            foreach (var propiedad in Propiedades)
                _tablaPropiedadesValoresEP.Add(propiedad.Id, Valores.Where(v => v.IdPropiedad == propiedad.Id).ToList());
        }

        public void modificarElemento(Elemento e)
        {
            // The store is updated first. The in-memory element is then replaced at the position
            // of the first one with the same Id; if none has that Id, the index is -1 and the
            // assignment throws ArgumentOutOfRangeException.
            _iModelo.actualizarElemento(e);
            Elementos[Elementos.IndexOf(Elementos.FirstOrDefault(el=>el.Id==e.Id))] = e;

        }

        public void modificarDireccion(Direccion dir)
        {
            _iModelo.actualizarDireccion(dir);
        }

        public void modificarPropiedad(Propiedad p)
        {
            _iModelo.actualizarPropiedad(p);
            // IndexOf locates p by the list's equality, so p must already be in Propiedades, or
            // the -1 result makes the assignment throw ArgumentOutOfRangeException.
            Propiedades[Propiedades.IndexOf(p)] = p;
        }

        public void modificarTraduccion(TraduccionPropiedad tp)
        {
            _iModelo.actualizarTraduccionPropiedad(tp);
            Traducciones[Traducciones.IndexOf(tp)] = tp;
        }

        public void modificarValor(ValoresEP vep)
        {
            // After the store update, the row is replaced in Valores and in both index lists. This
            // needs vep to be present in all three and its IdElemento and IdPropiedad keys to
            // exist.
            _iModelo.actualizarValoresEP(vep);
            Valores[Valores.IndexOf(vep)] = vep;
            //Reescritura en la gestion de datos de las tablas que relacion elmentos y propiedades con los valores de sus atributos.
            List<ValoresEP> ltepvep = TablaElementosValoresEP[vep.IdElemento];
            ltepvep[ltepvep.IndexOf(vep)] = vep;
            TablaElementosValoresEP[vep.IdElemento] = ltepvep;

            ltepvep = TablaPropiedadesValoresEP[vep.IdPropiedad];
            ltepvep[ltepvep.IndexOf(vep)] = vep;
            TablaPropiedadesValoresEP[vep.IdPropiedad] = ltepvep;
        }



        public void guardarElemento(Elemento e)
        {
            // The element and its empty value list enter memory before the store call, so
            // guardarValorPropiedad can find the key. The store receives a new Elemento that
            // carries only Id, Nombre and Baja.
            Elementos.Add(e);
            TablaElementosValoresEP.Add(e.Id,new List<ValoresEP>());


            Elemento c = new Elemento();
            c.Id = e.Id;
            c.Nombre = e.Nombre;
            c.Baja = e.Baja;
            _iModelo.nuevoElemento(c);
        }

        public void guardarPropiedad(Propiedad p)
        {
            Propiedades.Add(p);
            TablaPropiedadesValoresEP.Add(p.Id, new List<ValoresEP>());
            _iModelo.nuevaPropiedad(p);
        }

        public void guardarTraduccionPropiedad(TraduccionPropiedad tp)
        {
            // The store is written before the in-memory list, so a failing insert leaves
            // Traducciones unchanged.
            _iModelo.nuevaTraduccionPropiedad(tp);
            Traducciones.Add(tp);

        }

        public void guardarValorPropiedad(ValoresEP vep)
        {
            // Both index keys must already exist, which cargar, guardarElemento and
            // guardarPropiedad provide. A missing key throws KeyNotFoundException after the store
            // insert and the Valores add have already run.
            _iModelo.nuevaValoresEP(vep);
            Valores.Add(vep);
            List<ValoresEP> ltepvep = TablaElementosValoresEP[vep.IdElemento];
            ltepvep.Add(vep);
            TablaElementosValoresEP[vep.IdElemento] = ltepvep;

            ltepvep = TablaPropiedadesValoresEP[vep.IdPropiedad];
            ltepvep.Add(vep);
            TablaPropiedadesValoresEP[vep.IdPropiedad] = ltepvep;
        }

        public void guardarCategoriaPropiedad(Categoria c, Propiedad p)
        {
            // If a link between this category and this property already exists, CoreException is
            // raised before any Id is taken or anything is stored.
            if (CategoriaPropiedad.Any(cl => cl.IdPropiedad == p.Id && cl.IdCategoria == c.Id))
                throw new CoreException(CoreException.PropiedadCategoriaReply);

            CategoriaPropiedad cp = new CategoriaPropiedad();

            cp.Id = devolverProximoIdCategoriaPropiedad();
            cp.IdCategoria = c.Id;
            cp.IdPropiedad = p.Id;
            _iModelo.nuevaCategoriaPropiedad(cp);

            CategoriaPropiedad.Add(cp);
        }

        public void guardarDireccion(Direccion dir, Elemento e)
        {
            // Binds the address to the element and gives it the next free Id before sending it to
            // the store, so the caller's Direccion object is changed.
            dir.IdElemento = e.Id;
            dir.Id = devolverProximoIdDireccion();
            _iModelo.nuevaDireccion(dir);
            __direcciones.Add(dir);
        }

        public void guardarCategoria(Categoria c)
        {
            // The category is stored with whatever Id the caller set, since no Id is assigned
            // here.
            _iModelo.nuevoCategoria(c);
            Categorias.Add(c);
        }
       
        /// <summary>
        /// Guarda el idioma i en las BD.
        /// </summary>

        public void guardarIdioma(Idioma i)
        {
            _iModelo.nuevoIdioma(i);
            Idiomas.Add(i);
        }
        public Idioma devolverIdiomaPorCod(string cod)
        {
            // Goes through Instance, which is this same singleton. An unknown code throws
            // CoreException rather than returning null.
            var idioma = Instance.Idiomas.FirstOrDefault(i => i.Cod.Equals(cod));
            if (idioma==null)
                throw new CoreException(CoreException.CODNotFound);
            return idioma;
        }
      

        public List<Elemento> consultarLosElementosControladorPorCategoria(string categoria)
        {
            // Keeps the elements whose Categorias lookup by this name gives a non-null result.
            return Elementos.Where(ec => ec.Categorias[categoria] != null).ToList();
        }



        public int devolverProximoIdElemento()
        {
            // Max() picks the element that compares greatest under the element type's own
            // ordering, and that element's Id plus one is returned, while an empty list gives 1.
            // For example, with Ids 1, 4 and 9 and an ordering by Id, the next Id is 10.
            if(Elementos.Count>0)
                return Elementos.Max().Id+1;
            else
                return 1;
        }

        public int devolverProximoIdPropiedad()
        {
            if (Propiedades.Count > 0)
                return Propiedades.Max().Id + 1;
            else
                return 1;
        }

        public int devolverProximoIdCategoria()
        {
            if (Categorias.Count > 0)
                return Categorias.Max().Id + 1;
            else
                return 1;
        }

        public int devolverProximoIdCategoriaPropiedad()
        {
            // The same scheme applies to category-property links, and guardarCategoriaPropiedad
            // assigns the result directly.
            if (CategoriaPropiedad.Count > 0)
                return CategoriaPropiedad.Max().Id + 1;
            else
                return 1;
        }

        public int devolverProximoIdDireccion()
        {
            if (Direcciones.Count > 0)
                return Direcciones.Max().Id + 1;
            else
                return 1;
        }
     
        public int devolverProximoIdTraduccionPropiedad()
        {
            if (Traducciones.Count > 0)
                return Traducciones.Max().Id + 1;
            else
                return 1;
        }

        /// <summary>
        /// The same scheme is applied over Valores, so the result reflects only the rows held in
        /// memory.
        /// </summary>
        public int devolverProximoIdVEP()
        {
            if (Valores.Count > 0)
                return Valores.Max().Id + 1;
            else
                return 1;
        }


    }
}
