/*
 * Adds a per-language text part to the boolean-plus-integer value and keeps one ValoresEP per
 * Idioma in vcs. Every entry stores the boolean, the integer and the text, joined by
 * LTipoPrimitivo.Separador. The string indexer turns a language code into an Idioma through
 * GestionDatos and works on the entry with that Idioma. The constructors fill vcs with a single
 * entry and pass it by reference to the base cargar.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using CoreLibrary.Literales;

namespace CoreLibrary.Controlador.Tipo
{
    public class TBIT : TBI
    {
        /// <summary>
        /// Holds one ValoresEP per language, and the indexer searches it by Idioma.Id.
        /// </summary>
        List<ValoresEP> vcs;
        /// <summary>
        /// Crear con estos valores si no existe y cargar con estos valores siempre.
        /// </summary>
        public TBIT(Elemento ec, Propiedad pc, bool valorBool, int valorInt, string valorString, string cod)
        {
            nuevo(ec, pc, valorBool, valorInt, valorString, cod);
        }

        /// <summary>
        /// Cargar por un valor de la tabla.
        /// </summary>
        public TBIT(ValoresEP vc)
        {
            cargar(vc);
        }

        protected void nuevo(Elemento ec, Propiedad pc, bool valorBool, int valorInt, string valorString, string cod)
        {
            // Throws CoreException if no Idioma has this code, before any value is built.
            Idioma idioma = GestionDatos.Instance.devolverIdiomaPorCod(cod);
            // For false, 3 and "abc" the parts are "False", "3" and "abc", which are read back at
            // indexes 0, 1 and 2.
            string valor = valorBool.ToString()+LTipoPrimitivo.Separador+valorInt.ToString()+LTipoPrimitivo.Separador+valorString;
            ValoresEP vc = new ValoresEP(ec, pc, valor, idioma);
            vcs = new List<ValoresEP>();
            vcs.Add(vc);
            cargar(ref vcs);
        }

        protected void cargar(ValoresEP vc)
        {
            vcs = new List<ValoresEP>();
            vcs.Add(vc);
            cargar(ref vcs);
        }

        public string this[string cod]
        {
            get
            {
                Idioma idioma = GestionDatos.Instance.devolverIdiomaPorCod(cod);
                
                var vep = vcs.FirstOrDefault(v => v.Idioma.Id == idioma.Id);
                // A known language that has no entry gives an empty string rather than an error,
                // while an unknown code still throws in devolverIdiomaPorCod.
                if (vep == null) return String.Empty;
                else return vep.Valor.Split(LTipoPrimitivo.Separador)[2];
            }
            set
            {
                Idioma idioma = GestionDatos.Instance.devolverIdiomaPorCod(cod);
                var vep = vcs.FirstOrDefault(v => v.Idioma.Id == idioma.Id);
                if (vep != null)
                {
                    guardarValor(ref vcs, value,cod); 
                }
                else
                {
                    // With no entry for this language, the new value copies the current boolean
                    // and integer so that every entry shares parts 0 and 1. This branch only adds
                    // the entry to vcs.
                    string nuevoValor = ValorBooleano.ToString() + LTipoPrimitivo.Separador + ValorEntero.ToString()+LTipoPrimitivo.Separador+value;
                    vep = new ValoresEP(Elemento, Propiedad, nuevoValor, idioma);
                    vcs.Add(vep);
                }
            }
        }
    }
}
