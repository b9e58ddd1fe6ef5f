/*
 * Defines the library's only exception type, which carries just a message. It also holds the fixed
 * Spanish texts that the model classes raise for names or associations that already exist,
 * associations that cannot be found, unknown language codes, and filters given no language.
 */
using System;

namespace CoreLibrary
{
    public class CoreException:Exception
    {
        #region Mensajes constantes
        /// <summary>
        /// These texts are the messages thrown by the model classes and GestionDatos.
        /// </summary>
        public const string CODNotFound = "El codigo de idioma no corresponde con ningun idioma en la base de datos.";
        /// <summary>
        /// The Reply texts mean the value is already stored, either as a taken name or as a
        /// repeated association.
        /// </summary>
        public const string NameElementoReply = "Ya existe un elemento con ese nombre.";
        public const string NamePropiedadReply = "Ya existe una propiedad con ese nombre.";
        public const string NameCategoryReply = "Ya existe una categoria con ese nombre";
        public const string ValueReply = "Ya existe un registro con el elemento y la propiedad asociados.";
        public const string PropiedadCategoriaReply = "Ya existe la asociación de la categoría con la propiedad";
        public const string PropiedadCategoriaNotFound = "Esta categoria no contiene ninguna propiedad con este nombre.";
        public const string CategoriaPropiedadNotFound = "Esta propiedad no contiene ninguna categoria con este nombre.";
        public const string DireccionYaExisteParaInmueble = "Este inmueble ya tiene una direccion asociada";
        public const string IdiomaNull = "Para este tipo de filtro debe dar un valor al idioma";
        #endregion
        /// <summary>
        /// Only the message reaches Exception, so the constant text is the only thing that tells
        /// these cases apart.
        /// </summary>
        public CoreException(string mensaje):base(mensaje){}
    }
}
