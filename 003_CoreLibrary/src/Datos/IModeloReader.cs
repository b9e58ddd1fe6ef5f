/*
 * Declares the storage contract behind GestionDatos. It has one load method per model type that
 * returns the whole list, a matching create method for each of those eight types, and update
 * methods for six of them.
 */
using System.Collections.Generic;
using CoreLibrary.Datos.Modelo;

namespace CoreLibrary.Datos
{
    /// <summary>
    /// Storage contract. The load methods fill GestionDatos; there are no delete methods, and
    /// languages have no update method here.
    /// </summary>
    public interface IModeloReader
    {
        List<Elemento> cargarElemento();
        List<Propiedad> cargarPropiedades();
        List<Categoria> cargarCategoria();
        List<ValoresEP> cargarValoresEP();
        List<Idioma> cargarIdioma();
        List<CategoriaPropiedad> cargarCategoriaPropiedad();
        List<TraduccionPropiedad> cargarTraduccionPropiedad();
        List<Direccion> cargarDireccion();
        void nuevoElemento(Elemento elemento);
        void nuevaPropiedad(Propiedad propiedad);
        void nuevoCategoria(Categoria categoria);
        void nuevaCategoriaPropiedad(CategoriaPropiedad categoriaPropiedad);
        void nuevaTraduccionPropiedad(TraduccionPropiedad traduccionPropiedad);
        void nuevaValoresEP(ValoresEP vep);
        void nuevoIdioma(Idioma i);
        void nuevaDireccion(Direccion direccion);
        /// <summary>
        /// CategoriaPropiedad, like Idioma, has only load and create methods, so changes to an
        /// existing link cannot be written back through this contract.
        /// </summary>
        void actualizarElemento(Elemento elemento);
        void actualizarPropiedad(Propiedad propiedad);
        void actualizarCategoria(Categoria categoria);
        void actualizarTraduccionPropiedad(TraduccionPropiedad traduccionPropiedad);
        void actualizarValoresEP(ValoresEP vep);
        void actualizarDireccion(Direccion direccion);
    }
}
