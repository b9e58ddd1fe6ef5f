/*
 * Keeps a boolean and an integer together in one value string, with the boolean first and the
 * integer second, joined by LTipoPrimitivo.Separador. Each constructor hands a ValoresEP to
 * cargar, and each property then reads or writes its own position in that string through
 * consultarValor and guardarValor.
 */
using System;
using CoreLibrary.Datos.Modelo;
using CoreLibrary.Literales;

namespace CoreLibrary.Controlador.Tipo
{
    public class TBI:TBoolean
    {
        /// <summary>
        /// Crear con estos valores si no existe y cargar con estos valores siempre.
        /// </summary>
        public TBI(Elemento ec, Propiedad pc, bool valorBooleano, int valorEntero)
        {
            // For true and 5 the stored value is "True", the separator, then "5", and the Parse
            // calls below read these two parts back.
            string valor = valorBooleano.ToString()+LTipoPrimitivo.Separador+valorEntero.ToString();
            // The language is null, so this value is not bound to any Idioma.
            ValoresEP vc = new ValoresEP(ec,pc,valor,null);
            cargar(vc);
        }

        /// <summary>
        /// Cargar por un valor de la tabla.
        /// </summary>
        public TBI(ValoresEP vc)
        {
            cargar(vc);
        }
        internal TBI() { }

        public bool ValorBooleano
        {
            get
            {
                return bool.Parse(consultarValor(0));
            }
            set
            {
               guardarValor(0,value.ToString());
            }
        }

        /// <summary>
        /// Reads the first part of a raw value string without needing an instance, and throws
        /// FormatException unless that part is True or False.
        /// </summary>
        public static bool parseBool(string valor)
        {
            return bool.Parse(valor.Split(LTipoPrimitivo.Separador)[0]);
        }

        public static int parseInt(string valor)
        {
            return int.Parse(valor.Split(LTipoPrimitivo.Separador)[1]);
        }

        public int ValorEntero
        {
            get
            {
                return int.Parse(consultarValor(1));
            }
            set
            {
                guardarValor(1,value.ToString());
            }
        }
    }
}
