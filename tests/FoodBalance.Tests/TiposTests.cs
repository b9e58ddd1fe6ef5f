/*
 * Tests for the typed value wrappers built on an Elemento and a Propiedad. Each setter is expected
 * to write the element's stored value right away. A wrapper is then rebuilt with Cargar or a
 * constructor that takes e[name] to confirm what was kept. Compound types are expected to store
 * their parts joined by "|". Text types keep one entry per language code, and changing one
 * language is expected to leave the other languages as they were.
 */
using System;
using System.Globalization;
using CoreLibrary.Controlador.Tipo;
using CoreLibrary.Datos.Modelo;
using Xunit;

namespace FoodBalance.Tests
{
    public class TiposTests
    {
        [Fact]
        public void LosTiposSimplesSeGuardanAlCambiar()
        {
            Elemento e = new Elemento("Tipos simples");
            TBoolean b = new TBoolean(e, new Propiedad("Activo", "Bool", ""), false);
            TInt i = new TInt(e, new Propiedad("Plazas", "Int", ""), 2);
            TStringSimple s = new TStringSimple(e, new Propiedad("Codigo", "TStringSimple", ""), "A1");
            b.ValorBooleano = true;
            i.Valor = 7;
            s.Valor = "B2";

            // A boolean is expected to be stored as its .NET text, "True" or "False".
            Assert.Equal("True", Almacen.ValorGuardado(e["Activo"]));
            Assert.Equal("7", Almacen.ValorGuardado(e["Plazas"]));
            Assert.Equal("B2", Almacen.ValorGuardado(e["Codigo"]));
            Assert.True(TBoolean.Cargar(e["Activo"]).ValorBooleano);
            Assert.Equal(7, TInt.Cargar(e["Plazas"]).Valor);
            // A TStringSimple built from the element and property alone is expected to read back
            // the stored value.
            Assert.Equal("B2", new TStringSimple(e, s.Propiedad).Valor);
            // Cargar returns null when the element has no value under that property name.
            Assert.Null(TInt.Cargar(e["Nada"]));
        }

        [Fact]
        public void TTextGuardaUnTextoPorIdioma()
        {
            Almacen.Idioma("en");
            Elemento e = new Elemento("Tipos texto");
            TText t = new TText(e, new Propiedad("Saludo", "Text", ""), "hola", "es");
            t = TText.Cargar(e["Saludo"]);
            t["en"] = "hello";
            t["es"] = "buenas";

            TText leido = TText.Cargar(e["Saludo"]);
            Assert.Equal("buenas", leido["es"]);
            Assert.Equal("hello", leido["en"]);
            // Setting "es" twice and "en" once leaves exactly two language entries.
            Assert.Equal(2, leido.vcs.Count);
        }

        [Fact]
        public void TTextCargadoDeUnValorAñadeIdiomas()
        {
            Almacen.Idioma("en");
            Elemento e = new Elemento("Tipos texto cargado");
            new TText(e, new Propiedad("Rotulo", "Text", ""), "abierto", "es");
            TText t = new TText(e["Rotulo"]);
            // A TText built from an element value is expected to keep both its element and its
            // property.
            Assert.Same(e, t.Elemento);
            Assert.Equal("Rotulo", t.Propiedad.Nombre);
            t["en"] = "open";
            Assert.Equal("open", TText.Cargar(e["Rotulo"])["en"]);
        }

        [Fact]
        public void CambiarUnIdiomaNoPisaLosDemas()
        {
            Almacen.Idioma("en");
            Elemento e = new Elemento("Tipos con idiomas");
            TDT evento = new TDT(e, new Propiedad("Feria", "DateText", ""), new DateTime(2024, 5, 1), new DateTime(2024, 5, 3), "feria", "es");
            evento["en"] = "fair";
            evento["es"] = "fiesta";
            TDT eventoLeido = new TDT(e["Feria"]);
            Assert.Equal("fiesta", eventoLeido["es"]);
            // The later "es" change must not overwrite the "en" text.
            Assert.Equal("fair", eventoLeido["en"]);

            TBIT extra = new TBIT(e, new Propiedad("Suplemento", "BoolIntText", ""), true, 1, "uno", "es");
            extra["en"] = "one";
            extra["es"] = "dos";
            TBIT extraLeido = new TBIT(e["Suplemento"]);
            Assert.Equal("dos", extraLeido["es"]);
            Assert.Equal("one", extraLeido["en"]);
            // Changing the text must leave the integer part of a TBIT unchanged.
            Assert.Equal(1, extraLeido.ValorEntero);
        }

        [Fact]
        public void LosTiposCompuestosGuardanCadaParte()
        {
            DateTime uno = new DateTime(2024, 3, 1), dos = new DateTime(2024, 3, 9), tres = new DateTime(2024, 4, 2);
            Elemento e = new Elemento("Tipos compuestos");

            TDate fecha = new TDate(e, new Propiedad("Periodo", "Date", ""), uno, dos);
            fecha.FechaFin = tres;
            // Dates use invariant culture and are joined as start|end. Setting FechaFin to 2 April
            // replaces only the second part, giving "03/01/2024 00:00:00|04/02/2024 00:00:00".
            Assert.Equal(uno.ToString(CultureInfo.InvariantCulture) + "|" + tres.ToString(CultureInfo.InvariantCulture), Almacen.ValorGuardado(e["Periodo"]));
            Assert.Equal(tres, new TDate(e["Periodo"]).FechaFin);

            TDT evento = new TDT(e, new Propiedad("Evento", "DateText", ""), uno, dos, "feria", "es");
            evento["es"] = "fiesta";
            evento.FechaInicio = tres;
            TDT eventoLeido = new TDT(e["Evento"]);
            Assert.Equal("fiesta", eventoLeido["es"]);
            Assert.Equal(tres, eventoLeido.FechaInicio);
            // Changing FechaInicio must keep FechaFin and the text that was set earlier.
            Assert.Equal(dos, eventoLeido.FechaFin);

            TBI bi = new TBI(e, new Propiedad("Oferta", "BoolInt", ""), true, 5);
            bi.ValorEntero = 8;
            bi.ValorBooleano = false;
            // TBI stores bool|int. Each setter rewrites the whole value, so both changes appear.
            Assert.Equal("False|8", Almacen.ValorGuardado(e["Oferta"]));
            Assert.Equal(8, TBI.parseInt(e["Oferta"].Valor));
            // parseInt and parseBool read the matching part of the stored text.
            Assert.False(TBI.parseBool(e["Oferta"].Valor));

            TBIT bit = new TBIT(e, new Propiedad("Extra", "BoolIntText", ""), true, 3, "uno", "es");
            bit["es"] = "dos";
            bit.ValorEntero = 4;
            // TBIT stores bool|int|text, using the text of the language that was set.
            Assert.Equal("True|4|dos", Almacen.ValorGuardado(e["Extra"]));
            TBIT bitLeido = new TBIT(e["Extra"]);
            Assert.Equal("dos", bitLeido["es"]);
            Assert.True(bitLeido.ValorBooleano);
        }
    }
}
