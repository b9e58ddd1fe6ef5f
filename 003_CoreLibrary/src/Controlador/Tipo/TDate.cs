/*
 * Keeps a date range in one ValoresEP whose Valor holds the start and end dates as
 * invariant-culture strings joined by LTipoPrimitivo.Separador. FechaInicio and FechaFin read
 * segments 0 and 1 through TipoBase.consultarValor, and write them back through guardarValor,
 * which rebuilds the string and persists it.
 */
using System;
using System.Globalization;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using CoreLibrary.Literales;

namespace CoreLibrary.Controlador.Tipo
{
    /// <summary> Tipo de Control que permite guardar un rango de fechas.
    /// </summary>
    public class TDate : TipoBase
    {
            #region Constructores
        /// <summary>
        /// Parameterless so that a subclass can fill ValoresEP through its own loading path
        /// instead.
        /// </summary>
        protected TDate()
        {
        }

        public TDate(ValoresEP vc)
        {
            cargar(vc);
        }

        public TDate(Elemento ec, Propiedad pc, DateTime fechaInicio, DateTime fechaFin)
        {
            // Stored as "inicio|fin" in the invariant culture's format, which Parse below reads
            // back whatever the current culture is.
            String valor = fechaInicio.ToString(CultureInfo.InvariantCulture) + LTipoPrimitivo.Separador + fechaFin.ToString(CultureInfo.InvariantCulture);
            // No Idioma is attached, so the range is not tied to a language.
            ValoresEP = new ValoresEP(ec, pc, valor, null);
            cargar(ValoresEP);
        }
        #endregion
        #region Consultar y Guardar Valores
        public DateTime FechaInicio
        {
           get
           {
            return DateTime.Parse(consultarValor(0), CultureInfo.InvariantCulture);
           }
            set
            {
                // Only segment 0 changes; the end date and any later segments stay as they were
                // stored.
                guardarValor(0, value.ToString(CultureInfo.InvariantCulture));
            }
        }

        public DateTime FechaFin
        {
            get
            {
                return DateTime.Parse(consultarValor(1), CultureInfo.InvariantCulture);
            }
            set
            {
                guardarValor(1, value.ToString(CultureInfo.InvariantCulture));
            }
        }
        #endregion
    }
}
