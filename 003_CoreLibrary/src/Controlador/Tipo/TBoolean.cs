using CoreLibrary.Datos.Modelo;

namespace CoreLibrary.Controlador.Tipo
{
    /// <summary>
    /// Stores a boolean as its text form in ValoresEP.Valor.
    /// </summary>
    public class TBoolean : TipoBase
    {
       
        /// <summary>
        /// Crear con estos valores si no existe y cargar con estos valores siempre.
        /// </summary>
        public TBoolean(Elemento ec, Propiedad pc, bool valor)
        {
            ValoresEP vc = new ValoresEP(ec, pc, valor,null);
            cargar(vc);
        }

        /// <summary>
        /// Cargar por un valor de la tabla.
        /// </summary>
        public TBoolean(ValoresEP vc)
        {
            cargar(vc);
        }

        /// <summary>
        /// Intenta cargar
        /// </summary>

        public TBoolean(Elemento ec, Propiedad pc)
        {
            cargar(ec, pc);
        }

        protected TBoolean() { }

        public static TBoolean Cargar(ValoresEP vep)
        {
            if (vep == null) return null;
            return new TBoolean(vep);
        }

        public bool ValorBooleano
        {
            get {
                // Valor must be "True" or "False" in any case, otherwise bool.Parse throws.
                return bool.Parse(ValoresEP.Valor);
            }
            set {
                // Every assignment writes through to storage at once.
                ValoresEP.Valor = value.ToString();
                ValoresEP.guardarVEP();
            }
        }

    }
}
