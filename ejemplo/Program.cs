/*
 * Builds an invoice in memory as one top-level field plus named sections, stamps it with
 * MFSDK.Timbrar using the tool path and working folder from the command line, and prints the code,
 * text, UUID and CFDI of the answer. Every section goes in through AgregaObjeto before Timbrar
 * runs, so all data must be set before stamping.
 */
using System;
using FacturacionSDK;

namespace Ejemplo
{
    // Plays the calling program: fills an invoice, stamps it with the tool at args[0] and prints
    // the answer. Run: dotnet run --project ejemplo -- <ruta_sdk> <directorio>
    public static class Program
    {
        public static void Main(string[] args)
        {
            MFSDK sdk = new MFSDK();
            // Top-level fields are written above every section in the generated INI.
            sdk.AgregaCampo("version_cfdi", "4.0");

            MFObject pac = new MFObject("PAC");
            pac["usuario"] = "DEMO";
            pac["pass"] = "DEMO";
            pac["produccion"] = "NO";
            sdk.AgregaObjeto(pac);

            MFObject factura = new MFObject("factura");
            factura["serie"] = "A";
            factura["folio"] = "100";
            factura["fecha_expedicion"] = "AUTO";
            factura["metodo_pago"] = "PUE";
            factura["forma_pago"] = "01";
            factura["moneda"] = "MXN";
            // 300.00 is 1 x 100.00 plus 2 x 100.00 from the two concepts below, and 348.00 adds
            // the 48.00 from impuestos, which is 16% of 300.00.
            factura["subtotal"] = "300.00";
            factura["total"] = "348.00";
            sdk.AgregaObjeto(factura);

            MFObject emisor = new MFObject("emisor");
            emisor["rfc"] = "EKU9003173C9";
            emisor["nombre"] = "ESCUELA KEMPER URGATE";
            emisor["RegimenFiscal"] = "601";
            sdk.AgregaObjeto(emisor);

            MFObject receptor = new MFObject("receptor");
            receptor["rfc"] = "XAXX010101000";
            receptor["nombre"] = "PUBLICO EN GENERAL";
            receptor["UsoCFDI"] = "S01";
            sdk.AgregaObjeto(receptor);

            MFObject conceptos = new MFObject("conceptos");
            // Each concept is a subnode named by its index, so the INI gets [conceptos.0] and
            // [conceptos.1] under [conceptos].
            conceptos.AgregaSubnodo(Concepto("0", "1", "Servicio de facturacion", "100.00"));
            conceptos.AgregaSubnodo(Concepto("1", "2", "Soporte tecnico", "100.00"));
            sdk.AgregaObjeto(conceptos);

            MFObject impuestos = new MFObject("impuestos");
            impuestos["TotalImpuestosTrasladados"] = "48.00";
            sdk.AgregaObjeto(impuestos);

            // args[0] is the tool and args[1] the folder, so fewer than two arguments throws
            // IndexOutOfRangeException here.
            SDKRespuesta respuesta = sdk.Timbrar(args[0], args[1], "factura", false);

            // Null means the tool left no answer file to read.
            if (respuesta == null)
            {
                Console.WriteLine("No llego respuesta del timbrador.");
                return;
            }

            Console.WriteLine("Codigo: " + respuesta.Codigo_MF_Numero);
            Console.WriteLine("Texto: " + respuesta.Codigo_MF_Texto);
            Console.WriteLine("UUID: " + respuesta.UUID);
            Console.WriteLine("CFDI: " + respuesta.CFDI);
        }

        private static MFObject Concepto(string indice, string cantidad, string descripcion, string valorUnitario)
        {
            // The index string becomes the section name, the part after the dot in [conceptos.N].
            MFObject concepto = new MFObject(indice);
            concepto["cantidad"] = cantidad;
            concepto["descripcion"] = descripcion;
            concepto["valorunitario"] = valorUnitario;
            return concepto;
        }
    }
}
