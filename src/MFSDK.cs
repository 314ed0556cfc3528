/*
 * Collects top-level key=value fields and MFObject sections, writes them as an INI file, runs an
 * external executable on that file and parses the response INI it leaves beside it. Timbrar drives
 * the sequence. CreaINI calls GeneraINI, which writes the fields, reorders the sections through
 * AsignaValor and an Orden ranking, and renders each section. EjecutaSDK then blocks until the
 * process exits, and the response file is read into an SDKRespuesta. Sections and fields are keyed
 * by name and added with Dictionary.Add, so names must be unique.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.IO;

namespace FacturacionSDK
{
    public class MFSDK
    {
        private Dictionary<string, MFObject> apartados;
        private Dictionary<string, string> iniciales;
        private string xmlDir;
        private string ini;
        /// <summary>
        /// Reused ranking helper. AsignaValor empties it after each use so the next GeneraINI can
        /// add the same names again.
        /// </summary>
        private Orden catalogo;
        private bool normal;

        public MFSDK()
        {
            apartados = new Dictionary<string, MFObject>();
            iniciales = new Dictionary<string, string>();
            catalogo = new Orden();
        }

        /// <summary>
        /// Keyed by the object's Apartado at the time of adding, so a repeated section name throws
        /// ArgumentException.
        /// </summary>
        public void AgregaObjeto(MFObject plugin)
        {
            apartados.Add(plugin.Apartado, plugin);
        }

        /// <summary>
        /// Written as campo=valor lines ahead of every section. A repeated campo throws
        /// ArgumentException.
        /// </summary>
        public void AgregaCampo(string campo, string valor)
        {
            iniciales.Add(campo, valor);
        }

        public Dictionary<string, MFObject> Apartados
        {
            get { return apartados; }
            set { apartados = value; }
        }

        public Dictionary<string, string> Iniciales
        {
            get { return iniciales; }
            set { iniciales = value; }
        }

        public string Ini
        {
            get { return ini; }
            set { ini = value; }
        }

        public bool Normal
        {
            get { return normal; }
            set { normal = value; }
        }

        /// <summary>
        /// Ranks each section by name and rebuilds apartados in ascending rank. Names outside the
        /// fixed list share rank 7000, and OrderBy is stable, so they keep their relative
        /// enumeration order after the known ones. Example: keys conceptos, PAC, extra, factura get
        /// 5000, 100, 7000, 1000 and come out as PAC, factura, conceptos, extra.
        /// </summary>
        public void AsignaValor()
        {
            foreach (KeyValuePair<string, MFObject> pair in apartados)
            {
                switch (pair.Key)
                {
                    case "PAC": catalogo.AgregaValor(pair.Key, 100); break;
                    case "conf": catalogo.AgregaValor(pair.Key, 200); break;
                    case "CfdiRelacionados": catalogo.AgregaValor(pair.Key, 2000); break;
                    case "factura": catalogo.AgregaValor(pair.Key, 1000); break;
                    case "emisor": catalogo.AgregaValor(pair.Key, 3000); break;
                    case "receptor": catalogo.AgregaValor(pair.Key, 4000); break;
                    case "conceptos": catalogo.AgregaValor(pair.Key, 5000); break;
                    case "impuestos": catalogo.AgregaValor(pair.Key, 6000); break;
                    default: catalogo.AgregaValor(pair.Key, 7000); break;

                }
            }

            List<string> apartados_ordenados = catalogo.Ordenar();

            Dictionary<string, MFObject> reordenados = new Dictionary<string, MFObject>();

            // Copies the entries into the new dictionary in sorted order. Keys are unique, so each
            // sorted name matches exactly one entry.
            foreach (string apartado_str in apartados_ordenados)
            {
                foreach (KeyValuePair<string, MFObject> pair in apartados)
                {
                    if (pair.Key.Equals(apartado_str))
                    {
                        reordenados.Add(pair.Key, pair.Value);
                    }
                }
            }

            // Clear empties the old dictionary object itself, so a reference taken earlier from
            // Apartados sees no sections afterwards. The field then points at the reordered
            // dictionary.
            apartados.Clear();

            apartados = reordenados;

            // Must run after the sorted list is consumed, because Ordenar returns Orden's own list
            // and Limpiar clears it.
            catalogo.Limpiar();

        }

        /// <summary>
        /// Example: directorio C:\fact and archivo f1 give the request C:\fact\f1.ini and the
        /// response C:\fact\f1_respuesta.ini. Returns null when no response file exists after the
        /// process exits. Files are deleted only when the response code is "0" and eliminaINI is
        /// true.
        /// </summary>
        public SDKRespuesta Timbrar(string ruta_sdk, string directorio, string archivo, bool eliminaINI)
        {
            // Only a backslash is checked and appended, so a directory ending in a forward slash
            // still gets one.
            if (!directorio.EndsWith("\\"))
            {
                directorio = directorio + "\\";
            }

            string ruta_ini = directorio + archivo + ".ini";

            // CreaINI rethrows any write failure as a generic Exception, which ends Timbrar before
            // the process is started.
            this.CreaINI(ruta_ini);

            // Blocks with no timeout until the external process exits. Its exit code is not read.
            EjecutaSDK(ruta_ini, ruta_sdk);

            //Get the response back from the INI Filename returned
            string rutaRespuestaINI = directorio + archivo + "_respuesta.ini";

            SDKRespuesta respuestaSDK = null;

            if (System.IO.File.Exists(rutaRespuestaINI))
            {
                StreamReader sr = new StreamReader(rutaRespuestaINI);

                string textoRespuestaINI = sr.ReadToEnd();

                sr.Close();

                xmlDir = string.Empty;

                // Parsing happens outside the try, so a malformed response throws out of Timbrar.
                respuestaSDK = new SDKRespuesta(textoRespuestaINI);

                // Only deletion errors are swallowed here, and the parsed response is still
                // returned.
                try
                {
                    if (respuestaSDK.Codigo_MF_Numero == "0")
                    {
                        if (eliminaINI == true)
                        {
                            System.IO.File.Delete(ruta_ini);
                            System.IO.File.Delete(rutaRespuestaINI);
                        }
                    }
                }

                catch (Exception)
                {

                }
            }

            return respuestaSDK;

        }


        /// <summary>
        /// The path is wrapped in double quotes so a path containing spaces reaches the process as
        /// a single argument.
        /// </summary>
        private void EjecutaSDK(string ini, string ruta_sdk)
        {
            Process proc = new Process { StartInfo = { FileName = ruta_sdk, Arguments = "\"" + ini + "\"", WindowStyle = ProcessWindowStyle.Hidden } };

            proc.Start();                                                                      //inicia el proceso

            proc.WaitForExit();                                                                //espera hasta que se cierre el proceso en curso

            proc.Close();

        }

        /// <summary>
        /// Writes the top-level fields first, one per line each followed by CRLF, then the sections
        /// in AsignaValor order. Sections are separated by CRLF with none after the last. The text
        /// is built afresh in the ini field, which this method empties first.
        /// </summary>
        public string GeneraINI()
        {
            ini = string.Empty;

            foreach (KeyValuePair<string, string> inicial in iniciales)
            {
                ini = ini + inicial.Key + "=" + inicial.Value;
                ini += "\r\n";
            }

            // Reordering runs on every call, so the section order does not depend on the order of
            // the AgregaObjeto calls.
            AsignaValor();

            int contador = 0;

            foreach (KeyValuePair<string, MFObject> plug in apartados)
            {
                contador++;

                Apartado apartado = new Apartado();

                // Each section's text starts with its header and ends without CRLF. The separator
                // added below is what starts the next header on a new line.
                ini += apartado.ToIni(plug.Value);

                if (contador != apartados.Count)
                {
                    ini = ini + "\r\n";
                }


            }

            return ini;

        }

        /// <summary>
        /// Any failure, including one from GeneraINI or a missing directory, is replaced by an
        /// Exception carrying only a fixed message. The original exception is not kept as
        /// InnerException.
        /// </summary>
        public void CreaINI(string rutaINI)
        {
            try
            {
                string textoINI = this.GeneraINI();

                // The comparison is made on upper-cased text, so ruta.INI is kept as is while ruta
                // becomes ruta.ini.
                if (!rutaINI.ToUpper().EndsWith(".INI"))
                {
                    rutaINI = rutaINI + ".ini";
                }

                System.IO.StreamWriter ws = new StreamWriter(rutaINI);

                // WriteLine adds a line terminator after the text, so the file ends with a newline
                // even though GeneraINI's text does not.
                ws.WriteLine(textoINI);

                ws.Close();

            }

            catch (Exception)
            {

                throw new Exception("La ruta no existe o no se ha podido generar el archivo .ini");
            }

        }
    }

}
