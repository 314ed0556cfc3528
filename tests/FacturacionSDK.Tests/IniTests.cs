/*
 * Checks how MFSDK turns its fields and sections into INI text and files: the order GeneraINI
 * writes and whether it repeats the same way, the catalogue that AsignaValor rebuilds, and how
 * CreaINI handles extensions and errors. Every test builds the same invoice through Factura, whose
 * sections are added out of order so the expected text shows the sorting.
 */
using System;
using System.IO;
using FacturacionSDK;
using Xunit;

namespace FacturacionSDK.Tests
{
    public class IniTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own temp folder, which
        /// Dispose removes with its contents.
        /// </summary>
        private readonly string carpeta = Directory.CreateTempSubdirectory("facturacion").FullName;

        public void Dispose()
        {
            Directory.Delete(carpeta, true);
        }

        private static MFObject Seccion(string apartado, string campo, string valor)
        {
            MFObject seccion = new MFObject(apartado);
            seccion[campo] = valor;
            return seccion;
        }

        // Sections are added out of order; "a" and "Emisor" are names the catalogue lacks.
        private static MFSDK Factura()
        {
            MFSDK sdk = new MFSDK();
            sdk.AgregaCampo("version_cfdi", "4.0");
            sdk.AgregaObjeto(Seccion("impuestos", "TotalImpuestosTrasladados", "16.00"));

            // Nests three levels: a holds b, and b holds c and d, giving the dotted names a.b,
            // a.b.c and a.b.d.
            MFObject b = new MFObject("b");
            b.AgregaSubnodo(Seccion("c", "k", "1"));
            b.AgregaSubnodo(Seccion("d", "k", "2"));
            MFObject a = new MFObject("a");
            a.AgregaSubnodo(b);
            sdk.AgregaObjeto(a);

            // Matching is case-sensitive, so this section counts as unknown and ends up last,
            // after a, even though it was added before the lower-case emisor.
            sdk.AgregaObjeto(Seccion("Emisor", "Rfc", "XAXX010101000"));
            sdk.AgregaObjeto(Seccion("emisor", "Rfc", "EKU9003173C9"));
            sdk.AgregaObjeto(Seccion("factura", "serie", "A"));
            sdk.AgregaObjeto(Seccion("PAC", "usuario", "DEMO"));

            MFObject conceptos = new MFObject("conceptos");
            conceptos.AgregaSubnodo(Seccion("0", "cantidad", "1"));
            sdk.AgregaObjeto(conceptos);
            return sdk;
        }

        [Fact]
        public void GeneraINI_writes_fields_then_sections_in_catalogue_order_with_dotted_subsections()
        {
            // Lines are joined by \r\n with no trailing break. Known sections follow the order
            // PAC, factura, emisor, conceptos, impuestos whatever order they were added in, and
            // unknown ones follow in the order they were added.
            string esperado = string.Join("\r\n",
                "version_cfdi=4.0",
                "[PAC]", "usuario=DEMO",
                "[factura]", "serie=A",
                "[emisor]", "Rfc=EKU9003173C9",
                "[conceptos]", "[conceptos.0]", "cantidad=1",
                "[impuestos]", "TotalImpuestosTrasladados=16.00",
                "[a]", "[a.b]", "[a.b.c]", "k=1", "[a.b.d]", "k=2",
                "[Emisor]", "Rfc=XAXX010101000");

            Assert.Equal(esperado, Factura().GeneraINI());
        }

        [Fact]
        public void GeneraINI_a_second_time_writes_each_subsection_once()
        {
            MFSDK sdk = Factura();
            string primero = sdk.GeneraINI();

            // Identical text from a second call shows that subsections are neither doubled nor
            // lost between calls.
            Assert.Equal(primero, sdk.GeneraINI());
        }

        [Fact]
        public void AsignaValor_can_run_twice_because_the_catalogue_is_cleared()
        {
            MFSDK sdk = Factura();
            sdk.AsignaValor();
            sdk.AsignaValor();

            // After two runs the keys keep the sorted order and hold no duplicates.
            Assert.Equal(new[] { "PAC", "factura", "emisor", "conceptos", "impuestos", "a", "Emisor" }, sdk.Apartados.Keys);
        }

        [Fact]
        public void CreaINI_writes_the_text_and_one_line_break_adding_the_extension()
        {
            MFSDK sdk = Factura();
            string ruta = Path.Combine(carpeta, "factura");

            sdk.CreaINI(ruta);

            // The file holds Ini, which the call sets, plus one Environment.NewLine, and a path
            // without an extension gains .ini.
            Assert.Equal(sdk.Ini + Environment.NewLine, File.ReadAllText(ruta + ".ini"));
        }

        [Fact]
        public void CreaINI_keeps_an_upper_case_extension()
        {
            string ruta = Path.Combine(carpeta, "factura.INI");

            Factura().CreaINI(ruta);

            Assert.True(File.Exists(ruta));
            // The extension is recognised regardless of case, so no second .ini is added.
            Assert.False(File.Exists(ruta + ".ini"));
        }

        [Fact]
        public void CreaINI_in_a_missing_folder_throws_its_message()
        {
            string ruta = Path.Combine(carpeta, "no_existe", "factura.ini");

            // Assert.Throws requires the exact type Exception, not a subclass.
            Exception error = Assert.Throws<Exception>(() => Factura().CreaINI(ruta));

            Assert.Equal("La ruta no existe o no se ha podido generar el archivo .ini", error.Message);
        }
    }
}
