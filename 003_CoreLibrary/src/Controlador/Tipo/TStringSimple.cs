/*
 * Wraps one ValoresEP record as a plain string. The record can come in ready-made, be looked up
 * from an element and property, or be created from an element, property and text. Setting Valor
 * writes the text and saves it at once through guardarVEP, and Cargar returns null instead of
 * wrapping a null record.
 */
using System;
using CoreLibrary.Datos.Modelo;

namespace CoreLibrary.Controlador.Tipo
{
    public class TStringSimple : TipoBase
    {
        public TStringSimple(ValoresEP vc)
            : base()
        {
            cargar(vc);
        }
        public TStringSimple(Elemento ec,Propiedad pc)
            : base()
        {
            cargar(ec, pc);
        }
        public TStringSimple(Elemento ec, Propiedad pc,String valor)
            : base()
        {
            cargar(new ValoresEP(ec, pc, valor));
        }

        public String Valor
        {
            get { return ValoresEP.Valor; }
            set { ValoresEP.Valor = value; ValoresEP.guardarVEP(); }
        }

        public static TStringSimple Cargar(ValoresEP vep)
        {
            if (vep != null)
                return new TStringSimple(vep);
            else return null;
        }

    }
}
