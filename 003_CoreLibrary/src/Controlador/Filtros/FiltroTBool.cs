/*
 * Builds and applies filters over boolean-valued properties of elements. generarFiltro labels each
 * filter property with its translation for the given language, and passes one ElementoOcurrencia
 * per element whose stored value is true to incrementarAñadirLista along with the result list.
 * aplicarFiltro maps an occurrence's label back to a property through the translations held in
 * GestionDatos, then keeps only the elements whose value for that property is true.
 */
using System.Collections.Generic;
using System.Linq;
using CoreLibrary.Datos.Modelo;
using CoreLibrary.Datos;

namespace CoreLibrary.Controlador.Filtros
{
    public static class FiltroTBool<T> where T : Elemento
    {

        public static List<ElementoOcurrencia> generarFiltro(List<T> elementosC, List<Propiedad> propiedadfiltros, string codIdioma = "es")
        {
            List<ElementoOcurrencia> listaRetorno = new List<ElementoOcurrencia>();

            foreach (Propiedad filtro in propiedadfiltros)
            {
                // Elements with no value for the property are skipped, while bool.Parse accepts
                // only "True" or "False" in any letter case and throws FormatException on any
                // other text.
                List<T> li = elementosC.Where(e =>
                    (e.getValorPorNombre(filtro.Nombre) != null) ? bool.Parse(e.getValorPorNombre(filtro.Nombre).Valor) : false).ToList();//Todos los que sean true
                foreach (var item in li)
                {
                    new ElementoOcurrencia(filtro.devolverTraduccionPropiedad(codIdioma)).incrementarAñadirLista(listaRetorno);
                }
            }

            return listaRetorno;
        }


        public static List<T> aplicarFiltro(List<T> elementosC, ElementoOcurrencia elementoFiltro, string cod)
        {
            Propiedad propiedadFiltro = GestionDatos.Instance.Propiedades.FirstOrDefault(pc => pc.comprobarSiLaTraduccionPerteneceAEstaPropiedad(elementoFiltro.Nombre, cod));
            return elementosC.Where(e => e.getValorPorNombre(propiedadFiltro.Nombre) != null && bool.Parse(e.getValorPorNombre(propiedadFiltro.Nombre).Valor)).ToList();



        }
    }
}
