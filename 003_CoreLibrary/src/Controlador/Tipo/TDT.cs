using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using CoreLibrary.Literales;
using Idioma = CoreLibrary.Datos.Modelo.Idioma;

namespace CoreLibrary.Controlador.Tipo
{
    /// <summary> Tipo de Control que permite guardar un rango de fechas.
    /// </summary>
    public class TDT : TDate
    {
        private List<ValoresEP> vcs;
        /// <summary>
        /// Stored as "inicio|fin|texto", where the text belongs to the language cod.
        /// </summary>
        public TDT(Elemento ec, Propiedad pc, DateTime fechaInicio, DateTime fechaFin, String valorString, String cod)
        {   
            nuevo(ec, pc, fechaInicio, fechaFin, valorString, cod);
        }

        public TDT(ValoresEP vc)
        {
            cargar(vc);
        }

        protected void nuevo(Elemento ec, Propiedad pc, DateTime fechaInicio, DateTime fechaFin, String valorString, String cod)
        {
            Idioma idioma = GestionDatos.Instance.devolverIdiomaPorCod(cod);
            String valor = fechaInicio.ToString(CultureInfo.InvariantCulture) + LTipoPrimitivo.Separador + fechaFin.ToString(CultureInfo.InvariantCulture) + LTipoPrimitivo.Separador + valorString;
            var vc = new ValoresEP(ec, pc, valor, idioma);
            vcs = new List<ValoresEP>();
            vcs.Add(vc);
            // The list is replaced by every language entry of the same element and property, and
            // ValoresEP is set to the first one.
            cargar(ref vcs);
        }

        /// <summary>
        /// Hides TipoBase.cargar. Calls made from TDate's constructor still reach this method,
        /// because overload resolution picks the base member there.
        /// </summary>
        protected void cargar(ValoresEP vc)
        {
            vcs = new List<ValoresEP>();
            vcs.Add(vc);
            cargar(ref vcs);
        }


        #region Consultar y Guardar Valores
        public string this[string cod]
        {
            get
            {
                var idioma = GestionDatos.Instance.devolverIdiomaPorCod(cod);
                // The ValoresEP List established in the object only exists with the Propertie in question, so, doesn't need to find for the Propertie
                var vc = vcs.FirstOrDefault(v => v.Idioma.Id == idioma.Id);
                if (vc == null) return String.Empty;
                // Segment 2 holds the translated text.
                return vc.Valor.Split(LTipoPrimitivo.Separador)[2];
            }
            set
            {
                Idioma idioma = GestionDatos.Instance.devolverIdiomaPorCod(cod);
                // The ValoresEP List established in the object only exists with the Propertie in question, so, doesn't need to find for the Propertie
                var vc = vcs.FirstOrDefault(v => v.Idioma.Id == idioma.Id);
                if (vc != null)
                {
                    // Updates every language entry: only the entry for cod gets the new text.
                    guardarValor(ref vcs, value, cod);
                }
                else
                {
                    // A new language copies the current dates. It is added to the list but not
                    // saved here.
                    String valor = FechaInicio.ToString(CultureInfo.InvariantCulture) + LTipoPrimitivo.Separador + FechaFin.ToString(CultureInfo.InvariantCulture) + LTipoPrimitivo.Separador + value;
                    vc = new ValoresEP(Elemento, Propiedad, valor, idioma);
                    vcs.Add(vc);
                }
            }
        }

        #endregion
    }
}
