/*
 * Wraps one ValoresEP whose Valor holds an integer as text: Valor parses it on every read, and on
 * every assignment writes it back and persists it.
 */
using System;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;

namespace CoreLibrary.Controlador.Tipo
{
    /// <summary> Tipo de Control que permite almacenar datos en Modo Entero.
    /// </summary>
    public class TInt : TipoBase
    {
        #region Constructores
        public TInt(ValoresEP vc)
        {
            cargar(vc);
        }

        public TInt(Elemento ec, Propiedad pc, int valor)
        {
            var vc = new ValoresEP(ec, pc, valor, null);
            cargar(vc);
        }
        #endregion
        #region Consultar y Guardar Valores
        public Int32 Valor
        {
            get
            {
                // Int32.Parse uses the current culture and throws if the stored text is not an
                // integer.
                return Int32.Parse(ValoresEP.Valor);
            }
            set
            {
                ValoresEP.Valor = value.ToString();
                ValoresEP.guardarVEP();
            }
        }
        #endregion
        #region Statics

        public static TInt Cargar(ValoresEP vep)
        {
            // A null input gives null rather than a wrapper with no ValoresEP.
            if (vep != null) return new TInt(vep);
            return null;
        }
        #endregion
    }
}
