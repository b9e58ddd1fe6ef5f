using System;
using System.Collections.Generic;
using System.Linq;
using CoreLibrary.Datos;
using CoreLibrary.Datos.Modelo;
using Idioma = CoreLibrary.Datos.Modelo.Idioma;

namespace CoreLibrary.Controlador.Tipo
{
    /// <summary> Tipo de Control que permite almacenar datos en Modo Texto.
    /// </summary>
    public class TText : TipoBase
    {
        #region Inicializadores y propiedades

        /// <summary>
        /// Lista que contiene todos los Valores End-Property y cuya propiedad sea la de este control
        /// </summary>
        public List<ValoresEP> vcs;
        #endregion Inicializadores y propiedades

        #region Constructores
        /// <summary>
        /// Creates and stores a value for one language, then collects all language entries of that
        /// property.
        /// </summary>
        public TText(Elemento ec, Propiedad pc, String valor, String cod)
        {
            Idioma idioma = GestionDatos.Instance.devolverIdiomaPorCod(cod);
            ValoresEP = new ValoresEP(ec, pc, valor, idioma);
            cargar(ValoresEP);
        }

        public TText(ValoresEP vc)
        {
            ValoresEP = vc;
            cargar(vc);
        }
        #endregion Constructores

        #region Constructor Private
        private TText()
        {
        }
        #endregion
        #region Cargar desde BD
        /// <summary>
        /// Hides the base cargar, so ValoresEP is not set here. When vc is null the list stays
        /// empty.
        /// </summary>
        protected void cargar(ValoresEP vc)
        {
            vcs = new List<ValoresEP>();
            if (vc != null)
            vcs = vc.Elemento.ValoresEP.Where(v => v.Propiedad.Id == vc.Propiedad.Id).ToList();
        }
        #endregion
        #region Consultar y Guardar Valores
        /// <summary>
        /// Getting a language that has no entry returns an empty string.
        /// </summary>
        public string this[string cod]
        {
            get
            {
                var idioma = GestionDatos.Instance.devolverIdiomaPorCod(cod);
                // The ValoresEP List established in the object only exists with the Propertie in question, so, doesn't need to find for the Propertie
                var vc = vcs.FirstOrDefault(v => v.Idioma.Id == idioma.Id);
                if (vc == null) return String.Empty;
                return vc.Valor;
            }
            set
            {
                var idioma = GestionDatos.Instance.devolverIdiomaPorCod(cod);
                // The ValoresEP List established in the object only exists with the Propertie in question, so, doesn't need to find for the Propertie
                var vc = vcs.FirstOrDefault(v => v.Idioma.Id == idioma.Id);
                if (vc != null)
                {
                    vc.Valor = value;
                    vc.guardarVEP();
                }
                else
                {
                    // A new language entry is added to the list but not saved here. This also
                    // throws if vcs is empty.
                    var nuevoVc = new ValoresEP(Elemento, vcs[0].Propiedad, value, idioma);
                    vcs.Add(nuevoVc);
                }
            }
        }

        #endregion
        #region Statics cargar desde BD

        /// <summary>
        /// Id comes from the value record, and ValoresEP is set before the language entries are
        /// loaded.
        /// </summary>
        public static TText Cargar(ValoresEP vep)
        {
            if (vep == null) return null;
            var text = new TText();
            text.Id = vep.Id;
            text.ValoresEP = vep;
            text.cargar(vep);
            return text;
        }
        #endregion
    }
}
