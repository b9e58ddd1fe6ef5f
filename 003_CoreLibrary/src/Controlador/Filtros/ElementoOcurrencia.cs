/*
 * Counts how often each string name occurs. Each instance pairs a name with a count that starts at
 * 1. Merging an instance into a list raises the count of an entry that already has the same name
 * instead of adding a second one. Entries sort by count from highest to lowest, then by name, and
 * they convert to and from the name[count] text form that ToString writes and fromStringEntero
 * reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CoreLibrary.Controlador.Filtros
{
    public class ElementoOcurrencia:IComparable
    {
        #region Constantes
        public const string SEPARADOR_IZQUIERDA = "[";
        public const string SEPARADOR_DERECHA = "]";
        #endregion
        #region ATRIBUTOS
        private int _contador;
        private string _nombre;


        /// <summary>
        /// Higher counts sort first: returning 1 when the other count is larger places this
        /// instance after it, so counts 5 and 2 sort as 5 then 2. Only equal counts fall back to
        /// comparing names.
        /// </summary>
        public int CompareTo(object parametro)
        {
            ElementoOcurrencia eo = (ElementoOcurrencia)parametro;
            if (eo.Contador > Contador)
            {
                return 1;
            }
            else if (eo.Contador == Contador)
            {
                return Nombre.CompareTo(eo.Nombre);
            }
            else
            {
                return -1;
            }
        }
        #endregion
        #region Constructores
        //Constructor principal, que da un contador = 1
        public ElementoOcurrencia(string elemento) {
            _nombre = elemento;
            _contador = 1;
        }
        //Constructor para elementos que ya tiene un contador
        public ElementoOcurrencia(string elemento, int contador) {
            _nombre = elemento;
            _contador = contador;
        }
        #endregion
        #region Metodos
        public void incrementarContador() {
            _contador++;
        }
        #endregion
        #region Propiedades
        public int Contador {
            get { return _contador; }
            set { _contador = value; }
        }

        public string Nombre {
            get { return _nombre; }
            set { _nombre = value; }
        }
        #endregion
        #region metodos consola
        public override string ToString() {
            return Nombre + SEPARADOR_IZQUIERDA + _contador.ToString() + SEPARADOR_DERECHA;
        }
        #endregion
        #region Metodos para crear las lisats de elementoOcurrencia en base a ls strings parseados y que añadan o modifiquen la lista
        /// <summary>
        /// Names must match exactly. On a match, only the stored entry's count goes up and this
        /// instance is discarded, so the list keeps one entry per name. An unmatched empty name is
        /// never added.
        /// </summary>
        public void incrementarAñadirLista(List<ElementoOcurrencia> eos) {
            ElementoOcurrencia eo = eos.FirstOrDefault(p => p.Nombre.Equals(Nombre));
            if (eo != null)
                eo.incrementarContador();
            else if (!Nombre.Equals(string.Empty))
                eos.Add(this);
        }
        #endregion
        #region Metodos de paso de string a elementoOcurrencia
        /// <summary>
        /// Reverses ToString: for "casa[3]", splitting on '[' gives "casa" and "3]". The last
        /// character of the second part is dropped and 3 is parsed, which gives count 3.
        /// </summary>
        public static ElementoOcurrencia fromStringEntero(string elemento) {
            string[] eo = elemento.Split(SEPARADOR_IZQUIERDA.ToCharArray());
            string name = eo[0];
            int num = Int32.Parse(eo[1].Remove(eo[1].Count() - 1));
            return new ElementoOcurrencia(name, num);
        }

        public static ElementoOcurrencia fromString(string elemento) {
            return new ElementoOcurrencia(elemento);
        }
        #endregion
    }
}
