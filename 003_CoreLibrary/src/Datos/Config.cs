/*
 * OrigenDeDatos builds a new DatosXML reader on every call and hands it out only as an
 * IModeloReader.
 */
using System;
using CoreLibrary.Datos.Almacen;

namespace CoreLibrary.Datos
{
    public static class Config
    {
        public static IModeloReader OrigenDeDatos()
        {
            return new DatosXML(String.Empty);
        }
        /// <summary>
        /// Cadena de conexión para SQL Server
        /// </summary>
        public static String CadenaConexion = @"Data Source=.\sqlexpress; initial catalog= CoreDataCDO; integrated security=true";

    }
}
