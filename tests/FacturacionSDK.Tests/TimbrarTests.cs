/*
 * Runs Timbrar against a stub tool and checks how it reads the answer INI and when it deletes the
 * request and answer files. The stub is found by walking up from the test output folder, and an
 * invoice without an emisor section makes the stub answer with a code other than 0.
 */
using System;
using System.IO;
using FacturacionSDK;
using Xunit;

namespace FacturacionSDK.Tests
{
    public class TimbrarTests : IDisposable
    {
        // Timbrar joins the folder and the file with a backslash, so on Linux the files land
        // beside this (never created) folder, named "<folder>\factura.ini".
        private readonly string directorio = Path.Combine(Path.GetTempPath(), "timbrar" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// These are the paths Timbrar produces for the request and answer files, built with the
        /// same backslash join.
        /// </summary>
        private string RutaIni => directorio + "\\factura.ini";
        private string RutaRespuesta => directorio + "\\factura_respuesta.ini";

        public void Dispose()
        {
            // File.Delete does not throw for an absent file, so cleanup also works after tests in
            // which Timbrar already deleted both files.
            File.Delete(RutaIni);
            File.Delete(RutaRespuesta);
        }

        private static string Timbrador()
        {
            DirectoryInfo carpeta = new DirectoryInfo(AppContext.BaseDirectory);
            // Climbs from the build output folder to the first ancestor that holds
            // stubs/timbrador.
            while (!File.Exists(Path.Combine(carpeta.FullName, "stubs", "timbrador")))
            {
                carpeta = carpeta.Parent;
            }
            return Path.Combine(carpeta.FullName, "stubs", "timbrador");
        }

        private static MFSDK Factura(bool conEmisor)
        {
            MFSDK sdk = new MFSDK();
            string[] secciones = conEmisor
                ? new[] { "factura", "emisor", "receptor", "conceptos" }
                : new[] { "factura", "receptor", "conceptos" };
            foreach (string apartado in secciones)
            {
                MFObject seccion = new MFObject(apartado);
                // Every section gets serie=A, which reappears in the CFDI returned by the stub.
                seccion["serie"] = "A";
                sdk.AgregaObjeto(seccion);
            }
            return sdk;
        }

        [Fact]
        public void Timbrar_reads_the_answer_and_deletes_both_files_on_code_0()
        {
            SDKRespuesta respuesta = Factura(true).Timbrar(Timbrador(), directorio, "factura", true);

            Assert.Equal("0", respuesta.Codigo_MF_Numero);
            Assert.NotEqual("", respuesta.UUID);
            // The CFDI text embeds the same UUID that the answer reports.
            Assert.Equal("<Comprobante serie=\"A\" UUID=\"" + respuesta.UUID + "\"/>", respuesta.CFDI);
            Assert.Equal("", respuesta.Saldo);
            Assert.False(File.Exists(RutaIni));
            Assert.False(File.Exists(RutaRespuesta));
        }

        [Fact]
        public void Timbrar_keeps_both_files_when_the_code_is_not_0()
        {
            SDKRespuesta respuesta = Factura(false).Timbrar(Timbrador(), directorio, "factura", true);

            Assert.NotEqual("0", respuesta.Codigo_MF_Numero);
            Assert.Contains("emisor", respuesta.Codigo_MF_Texto);
            Assert.True(File.Exists(RutaIni));
            Assert.True(File.Exists(RutaRespuesta));
        }

        [Fact]
        public void Timbrar_returns_null_when_the_tool_writes_no_answer()
        {
            // /bin/true exits without writing any file, so Timbrar finds no answer and returns
            // null.
            Assert.Null(Factura(true).Timbrar("/bin/true", directorio, "factura", false));
        }
    }
}
