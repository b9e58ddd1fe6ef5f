/*
 * Base class for typed controls that sit on top of a ValoresEP: element, property, name and
 * deletion flag all come from the current ValoresEP, not from the inherited fields. The cargar
 * overloads choose that current entry. The guardarValor overloads edit its separator-delimited
 * Valor segment by segment and persist it through guardarVEP.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using CoreLibrary.Literales;
using Idioma = CoreLibrary.Datos.Modelo.Idioma;

namespace CoreLibrary.Controlador.Tipo
{
    public abstract class TipoBase : ControladorBase
    {
        private Elemento _Elemento;
        private ValoresEP _valoresEP;
        #region Propiedades
        /// <summary>
        /// Elemento and Propiedad read through ValoresEP, so a subclass must load it before these
        /// getters are used.
        /// </summary>
        public Elemento Elemento
        {
            get { return ValoresEP.Elemento; }
        }

        public new string Nombre
        {
            get { return Propiedad.Nombre; }
        }

        public new Boolean Baja
        {
            get { return Propiedad.Baja; }
        }

        public Propiedad Propiedad
        {
            get { return ValoresEP.Propiedad; }
        }

        public ValoresEP ValoresEP
        {
            get { return _valoresEP; }
            set { _valoresEP = value; }
        }
        #endregion
        public String consultarNombreTraducido(String cod)
        {
            return Propiedad.devolverTraduccionPropiedad(cod);
        }

        #region Cargar desde BD
        protected void cargar(ValoresEP vc)
        {
            if (vc != null)
            {
                ValoresEP = vc;
            }
        }

        protected void cargar(Elemento ec, Propiedad pc)
        {
            // Values are matched by name. With no match, nothing is loaded and ValoresEP keeps its
            // previous value.
            var vcs = ec.ValoresEP.Where(v => v.Nombre.Equals(pc.Nombre)).ToList();
            if (vcs.Count == 0) return;
            if (vcs.Count == 1)
                cargar(vcs[0]);
            else if (vcs.Count > 1) cargar(ref vcs);
        }

        /// <summary>
        /// The list must not be empty. Its first entry only identifies the element and property;
        /// the list is then replaced by every value of that property on that element, and the first
        /// of those becomes current.
        /// </summary>
        protected void cargar(ref List<ValoresEP> vcs)
        {
            ValoresEP vc = vcs.FirstOrDefault();
            vcs = vc.Elemento.ValoresEP.Where(v => v.Propiedad.Id == vc.Propiedad.Id).ToList();
            _valoresEP = vcs.FirstOrDefault();
        }
        #endregion
        #region Guardar Valores y Consultar Valores
        protected void guardarValor(int posicion, String value)
        {
            // Example: segments a, b with posicion 1 and value c give a, c; each segment gets a
            // trailing separator, and the last one is removed before saving.
            String[] segmentos = _valoresEP.Valor.Split(LTipoPrimitivo.Separador);
            segmentos[posicion] = value;
            _valoresEP.Valor = String.Empty;
            foreach (String s in segmentos)
            {
                _valoresEP.Valor += s + LTipoPrimitivo.Separador;
            }
            _valoresEP.Valor = _valoresEP.Valor.Remove(_valoresEP.Valor.Count() - 1);
            _valoresEP.guardarVEP();
        }

        /// <summary>
        /// Example: the current value is d1,d2,hola, and vcs holds es d1,d2,hola and en x,y,hello;
        /// value adios with cod es gives es d1,d2,adios and en d1,d2,hello. Leading segments are
        /// copied to every language, while the last segment changes only for cod.
        /// </summary>
        protected void guardarValor(ref List<ValoresEP> vcs, String value, String cod)
        {
            {
                String[] segmentos = _valoresEP.Valor.Split(LTipoPrimitivo.Separador);
                foreach (ValoresEP v in vcs)
                {
                    String aux = String.Empty;
                    if (v.Idioma.Cod != cod)
                        aux = v.Valor.Split(LTipoPrimitivo.Separador).Last();
                    segmentos[segmentos.Count() - 1] = value;
                    v.Valor = String.Empty;
                    for (int i = 0; i < segmentos.Count(); i++)
                    {
                        if (i != segmentos.Count() - 1 || v.Idioma.Cod == cod)
                            v.Valor += segmentos[i] + LTipoPrimitivo.Separador;
                        else
                        {
                            v.Valor += aux + LTipoPrimitivo.Separador;
                        }
                    }
                    v.Valor = v.Valor.Remove(v.Valor.Count() - 1);
                    v.guardarVEP();
                }
            }
            _valoresEP = vcs.FirstOrDefault();
        }

        protected String consultarValor(int posicion)
        {
            // Throws IndexOutOfRangeException if Valor has fewer segments than posicion requires.
            return _valoresEP.Valor.Split(LTipoPrimitivo.Separador)[posicion];
        }
        #endregion
    }
}
