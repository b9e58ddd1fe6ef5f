using System;
using System.IO;
using Microsoft.Phone;

namespace FoodBalance.Tests
{
    /// <summary>
    /// La aplicación arrancada en el teléfono sustituto como lo hace su Main, con la salida
    /// (los MessageBox) recogida.
    /// </summary>
    internal sealed class Telefono : IDisposable
    {
        private readonly StringWriter _salida = new StringWriter();
        private readonly TextWriter _anterior = Console.Out;

        internal Telefono()
        {
            Console.SetOut(_salida);
            Emulador = Emulator.Start(new App());
        }

        internal Emulator Emulador { get; private set; }

        internal string Salida
        {
            get { return _salida.ToString(); }
        }

        internal T Contexto<T>()
        {
            return (T)Emulador.Page.DataContext;
        }

        public void Dispose()
        {
            Console.SetOut(_anterior);
        }
    }
}
