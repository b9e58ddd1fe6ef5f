/*
 * Holds constant strings naming category types and primitive value types, plus one separator
 * character. Being const, these values are compiled into every assembly that uses them, so a
 * changed value only takes effect after those callers are rebuilt.
 */
using System;



namespace CoreLibrary.Literales
{
    public static class LTipoCategoria
    {
        public const String Categoria = "Categoria";
        public const String Filtro = "Filtro";
        public const String Informacion = "Informacion";
        public const String ElementoWeb = "ElementoWeb";
        public const String PropiedadWeb = "PropiedadWeb";
        public const String Blog = "Blog";
        public const String Promocion = "Promocion";
        public const String Recurso = "Recurso";
        public const String Contacta = "Contacta";
        public const String Seccion = "Seccion";
        public const String SubSeccion = "SubSeccion";
    }

    public static class LTipoPrimitivo
    {
        public const String Complejo = "Complejo";
        public const String Bool = "Bool";
        public const String Int = "Int";
        public const String Text = "Text";
        public const String Date = "Date";
        public const String BoolIntText = "BoolIntText";
        /// <summary>
        /// The constant named IntBool holds the text "BoolInt", and comparisons only ever see the
        /// text.
        /// </summary>
        public const String IntBool = "BoolInt";
        public const String DateText = "DateText";
        public const String TStringSimple = "TStringSimple";

        
        /// <summary>
        /// Separador is a char rather than a string. LTipoPrimitivo.Categoria has the same text as
        /// LTipoCategoria.Categoria.
        /// </summary>
        public const Char Separador = '|';
        public const String Categoria = "Categoria";



    }

  




}
