using System;
using System.Collections.Generic;
using System.Linq;
using CoreLibrary.Datos.Modelo;

namespace CoreLibrary.Controlador.Colecciones
{
    /// <summary>
    /// Clase que hereda List: se trata de una lista que sobreescribe el [] y puede devolver el objeto de la lista por su nombre
    /// </summary>
    public class CoreList<T> : List<T> where T : ControladorBase
    {
        #region Metodos adicionales Indexador y getAlta
        /// <summary>
        /// Looks up by exact, case-sensitive name and returns the first match or null. An item
        /// whose Nombre is null throws.
        /// </summary>
        public T this[String nombre]
        {
            get
            {
                return this.FirstOrDefault(cb => cb.Nombre.Equals(nombre));
            }
        }

        #region CoreList<T> getAlta()
        /// <summary>
        /// Returns a new list holding only the items whose Baja is false, and leaves this list
        /// unchanged.
        /// </summary>
        public CoreList<T> getAlta()
        {
            var a = new CoreList<T>();
            foreach (T t in this)
            {
                if (!t.Baja) a.Add(t);
            }
            return a;
        }
        #endregion
        #endregion
    }
}
