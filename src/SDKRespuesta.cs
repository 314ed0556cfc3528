/*
 * Parses the text of a response INI into a key-to-value map and exposes each known key through a
 * read-only string property. The constructor splits entries on a run of ten asterisks rather than
 * on line breaks, strips CR and LF from each entry and splits it at the first '='. Every property
 * looks up one fixed, case-sensitive key and returns an empty string when that key is absent, so
 * callers cannot tell a missing entry from an empty value. The unparsed text stays available
 * through RespuestaOriginalSDK.
 */
using System;
using System.Collections.Generic;

namespace FacturacionSDK
{
    public class SDKRespuesta
    {
        private string respuesta_original;
        /// <summary>
        /// Filled once by the constructor and only read afterwards. Keys compare case-sensitively
        /// with the default comparer.
        /// </summary>
        private Dictionary<string, string> campos;


        /// <summary>
        /// Internal, so instances come only from code in this assembly such as MFSDK.Timbrar.
        /// </summary>
        internal SDKRespuesta(string sdkRespuesta)
        {
            campos = new Dictionary<string, string>();

            respuesta_original = sdkRespuesta;

            // RemoveEmptyEntries drops only zero-length pieces, such as the one before a leading
            // separator or between two adjacent ones. A piece holding just CRLF is kept and
            // becomes an empty string after the stripping below.
            string[] lineas = sdkRespuesta.Split(new string[] { "**********" }, StringSplitOptions.RemoveEmptyEntries);


            for (int indice = 0; indice < lineas.Length; indice++)
            {

                // Line breaks are removed anywhere in the entry, not only at its ends, so a value
                // that spanned several lines is joined into one. Spaces and tabs are kept.
                lineas[indice] = lineas[indice].Replace("\r", String.Empty);

                lineas[indice] = lineas[indice].Replace("\n", String.Empty);

                // The key is everything before the first '='. An entry with no '=' gives IndexOf
                // -1, and Substring then throws ArgumentOutOfRangeException, which leaves the
                // constructor.
                string campo = lineas[indice].Substring(0, lineas[indice].IndexOf('='));

                // The value is everything after that first '=', so any later '=' signs stay in it.
                // Example: uuid=AB=C has a key of length 4, a start of 5 and a length of 9-4-1=4,
                // giving AB=C. An entry key= gives an empty value.
                string valor = lineas[indice].Substring(campo.Length + 1, lineas[indice].Length - campo.Length - 1);

                // A key repeated in the response makes Add throw ArgumentException.
                campos.Add(campo, valor);
            }

        }

        /// <summary>
        /// Exactly the text passed in, with separators and line breaks intact, unlike the parsed
        /// values.
        /// </summary>
        public string RespuestaOriginalSDK
        {
            get { return respuesta_original; }
        }

        /// <summary>
        /// Reads the upper-case key ADVERTENCIA; a lower-case advertencia entry would not match.
        /// </summary>
        public string Advertencia
        {
            get
            {
                if (this.campos.ContainsKey("ADVERTENCIA"))
                {
                    return this.campos["ADVERTENCIA"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Reads key acuse. Like every value here, it has already had any line breaks removed.
        /// </summary>
        public string Acuse
        {
            get
            {
                if (this.campos.ContainsKey("acuse"))
                {
                    return this.campos["acuse"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Reads the lower-case key cfdi, even though the property name is upper case.
        /// </summary>
        public string CFDI
        {
            get
            {
                if (this.campos.ContainsKey("cfdi"))
                {
                    return this.campos["cfdi"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Reads key png. Only the first '=' splits, so trailing '=' padding in an encoded value is
        /// kept, e.g. png=ab== gives ab==.
        /// </summary>
        public string PNG64
        {
            get
            {
                if (this.campos.ContainsKey("png"))
                {
                    return this.campos["png"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Reads key idpac, a separate entry from pac.
        /// </summary>
        public string IdPac
        {
            get
            {
                if (this.campos.ContainsKey("idpac"))
                {
                    return this.campos["idpac"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Reads key pac only, with no fallback to idpac.
        /// </summary>
        public string Pac
        {
            get
            {
                if (this.campos.ContainsKey("pac"))
                {
                    return this.campos["pac"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Reads key produccion as raw text, with no boolean conversion.
        /// </summary>
        public string Produccion
        {
            get
            {
                if (this.campos.ContainsKey("produccion"))
                {
                    return this.campos["produccion"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Reads key codigo_mf_numero. MFSDK.Timbrar compares it with "0" to decide whether to
        /// delete the request and response files, so an absent key (empty string) counts as not
        /// "0".
        /// </summary>
        public string Codigo_MF_Numero
        {
            get
            {
                if (this.campos.ContainsKey("codigo_mf_numero"))
                {
                    return this.campos["codigo_mf_numero"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Reads key codigo_mf_texto, independently of the numeric code.
        /// </summary>
        public string Codigo_MF_Texto
        {
            get
            {
                if (this.campos.ContainsKey("codigo_mf_texto"))
                {
                    return this.campos["codigo_mf_texto"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Reads key mensaje_original_pac_json as text; nothing here parses it as JSON.
        /// </summary>
        public string MensajeOriginalPacJSON
        {
            get
            {
                if (this.campos.ContainsKey("mensaje_original_pac_json"))
                {
                    return this.campos["mensaje_original_pac_json"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Reads key cancelada, returned unconverted.
        /// </summary>
        public string Cancelada
        {
            get
            {
                if (this.campos.ContainsKey("cancelada"))
                {
                    return this.campos["cancelada"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Reads key saldo as text only, with no numeric parsing, so callers handle both the format
        /// and absence.
        /// </summary>
        public string Saldo
        {
            get
            {
                if (this.campos.ContainsKey("saldo"))
                {
                    return this.campos["saldo"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Reads the lower-case key uuid.
        /// </summary>
        public string UUID
        {
            get
            {
                if (this.campos.ContainsKey("uuid"))
                {
                    return this.campos["uuid"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Reads key servidor.
        /// </summary>
        public string Servidor
        {
            get
            {
                if (this.campos.ContainsKey("servidor"))
                {
                    return this.campos["servidor"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Reads key ejecucion; the lower-case property ejecucion further down reads the same
        /// entry.
        /// </summary>
        public string Ejecucion
        {
            get
            {
                if (this.campos.ContainsKey("ejecucion"))
                {
                    return this.campos["ejecucion"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// The property name differs from its key: this reads archivo_png.
        /// </summary>
        public string RutaPNG
        {
            get
            {
                if (this.campos.ContainsKey("archivo_png"))
                {
                    return this.campos["archivo_png"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Reads archivo_xml, an entry distinct from xml.
        /// </summary>
        public string RutaXML
        {
            get
            {
                if (this.campos.ContainsKey("archivo_xml"))
                {
                    return this.campos["archivo_xml"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Reads representacion_impresa_cadena.
        /// </summary>
        public string Cadena
        {
            get
            {
                if (this.campos.ContainsKey("representacion_impresa_cadena"))
                {
                    return this.campos["representacion_impresa_cadena"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Reads representacion_impresa_certificado_no.
        /// </summary>
        public string NoCertificado
        {
            get
            {
                if (this.campos.ContainsKey("representacion_impresa_certificado_no"))
                {
                    return this.campos["representacion_impresa_certificado_no"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Reads representacion_impresa_fecha_timbrado as unparsed text.
        /// </summary>
        public string FechaTimbrado
        {
            get
            {
                if (this.campos.ContainsKey("representacion_impresa_fecha_timbrado"))
                {
                    return this.campos["representacion_impresa_fecha_timbrado"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Reads representacion_impresa_sello, distinct from the selloSAT entry below.
        /// </summary>
        public string Sello
        {
            get
            {
                if (this.campos.ContainsKey("representacion_impresa_sello"))
                {
                    return this.campos["representacion_impresa_sello"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// The key representacion_impresa_selloSAT keeps the upper-case SAT, so the response must
        /// use exactly that casing.
        /// </summary>
        public string SelloSAT
        {
            get
            {
                if (this.campos.ContainsKey("representacion_impresa_selloSAT"))
                {
                    return this.campos["representacion_impresa_selloSAT"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Reads representacion_impresa_certificadoSAT, again with upper-case SAT.
        /// </summary>
        public string CertificadoSAT
        {
            get
            {
                if (this.campos.ContainsKey("representacion_impresa_certificadoSAT"))
                {
                    return this.campos["representacion_impresa_certificadoSAT"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// From here to the end, each property name equals its key character for character.
        /// </summary>
        public string error_debug_log_datos
        {
            get
            {
                if (this.campos.ContainsKey("error_debug_log_datos"))
                {
                    return this.campos["error_debug_log_datos"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Separate from error_debug_log_datos; each reads only its own key.
        /// </summary>
        public string error_debug_log_respuesta
        {
            get
            {
                if (this.campos.ContainsKey("error_debug_log_respuesta"))
                {
                    return this.campos["error_debug_log_respuesta"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Reads key error_archivos_debug as text.
        /// </summary>
        public string error_archivos_debug
        {
            get
            {
                if (this.campos.ContainsKey("error_archivos_debug"))
                {
                    return this.campos["error_archivos_debug"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Matches lower-case debug only; DEBUG would not match.
        /// </summary>
        public string debug
        {
            get
            {
                if (this.campos.ContainsKey("debug"))
                {
                    return this.campos["debug"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Returned as text, with no conversion to a flag.
        /// </summary>
        public string abortar
        {
            get
            {
                if (this.campos.ContainsKey("abortar"))
                {
                    return this.campos["abortar"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Upper-case key AU; an entry named au does not match.
        /// </summary>
        public string AU
        {
            get
            {
                if (this.campos.ContainsKey("AU"))
                {
                    return this.campos["AU"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// The mixed-case key dId must match exactly.
        /// </summary>
        public string dId
        {
            get
            {
                if (this.campos.ContainsKey("dId"))
                {
                    return this.campos["dId"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// The mixed-case key iAmb must match exactly.
        /// </summary>
        public string iAmb
        {
            get
            {
                if (this.campos.ContainsKey("iAmb"))
                {
                    return this.campos["iAmb"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Upper-case key CUFE, distinct from CAFE below.
        /// </summary>
        public string CUFE
        {
            get
            {
                if (this.campos.ContainsKey("CUFE"))
                {
                    return this.campos["CUFE"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Upper-case key CAFE, read on its own.
        /// </summary>
        public string CAFE
        {
            get
            {
                if (this.campos.ContainsKey("CAFE"))
                {
                    return this.campos["CAFE"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Key QR, unrelated to the png entry read by PNG64.
        /// </summary>
        public string QR
        {
            get
            {
                if (this.campos.ContainsKey("QR"))
                {
                    return this.campos["QR"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Distinct from the plain xml key.
        /// </summary>
        public string xml_autorizacion_de_uso
        {
            get
            {
                if (this.campos.ContainsKey("xml_autorizacion_de_uso"))
                {
                    return this.campos["xml_autorizacion_de_uso"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Key CodRes, separate from both dCodRes and codigo.
        /// </summary>
        public string CodRes
        {
            get
            {
                if (this.campos.ContainsKey("CodRes"))
                {
                    return this.campos["CodRes"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Key MsgRes, separate from dMsgRes.
        /// </summary>
        public string MsgRes
        {
            get
            {
                if (this.campos.ContainsKey("MsgRes"))
                {
                    return this.campos["MsgRes"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// The plain xml key; RutaXML and xml_autorizacion_de_uso read other entries.
        /// </summary>
        public string xml
        {
            get
            {
                if (this.campos.ContainsKey("xml"))
                {
                    return this.campos["xml"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Same key and value as Ejecucion.
        /// </summary>
        public string ejecucion
        {
            get
            {
                if (this.campos.ContainsKey("ejecucion"))
                {
                    return this.campos["ejecucion"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Date text as received, with no parsing.
        /// </summary>
        public string dFecRecep
        {
            get
            {
                if (this.campos.ContainsKey("dFecRecep"))
                {
                    return this.campos["dFecRecep"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Separate from CodRes; the leading d is part of the key.
        /// </summary>
        public string dCodRes
        {
            get
            {
                if (this.campos.ContainsKey("dCodRes"))
                {
                    return this.campos["dCodRes"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Key dVerApl as plain text.
        /// </summary>
        public string dVerApl
        {
            get
            {
                if (this.campos.ContainsKey("dVerApl"))
                {
                    return this.campos["dVerApl"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Separate from MsgRes; the leading d is part of the key.
        /// </summary>
        public string dMsgRes
        {
            get
            {
                if (this.campos.ContainsKey("dMsgRes"))
                {
                    return this.campos["dMsgRes"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Key dVerForm as plain text.
        /// </summary>
        public string dVerForm
        {
            get
            {
                if (this.campos.ContainsKey("dVerForm"))
                {
                    return this.campos["dVerForm"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Key codigo, not the same entry as codigo_mf_numero, which Timbrar checks.
        /// </summary>
        public string codigo
        {
            get
            {
                
                if (this.campos.ContainsKey("codigo"))
                {
                    return this.campos["codigo"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Key codigo_txt, paired by name with codigo but looked up on its own.
        /// </summary>
        public string codigo_txt
        {
            get
            {
                if (this.campos.ContainsKey("codigo_txt"))
                {
                    
                    return this.campos["codigo_txt"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Key ruta, unrelated to the archivo_png and archivo_xml entries.
        /// </summary>
        public string ruta
        {
            get
            {
                if (this.campos.ContainsKey("ruta"))
                {
                    return this.campos["ruta"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Key mf_respuesta, separate from dgi_respuesta.
        /// </summary>
        public string mf_respuesta
        {
            get
            {
                if (this.campos.ContainsKey("mf_respuesta"))
                {
                    return this.campos["mf_respuesta"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Key dgi_respuesta, returned as text.
        /// </summary>
        public string dgi_respuesta
        {
            get
            {
                if (this.campos.ContainsKey("dgi_respuesta"))
                {
                    return this.campos["dgi_respuesta"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// The long key must be spelled exactly, including its internal capitals.
        /// </summary>
        public string mf_xml_retFeRecepEvento_manifestacion
        {
            get
            {
                if (this.campos.ContainsKey("mf_xml_retFeRecepEvento_manifestacion"))
                {
                    return this.campos["mf_xml_retFeRecepEvento_manifestacion"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// Same spelling rule as the manifestacion entry; only the suffix differs.
        /// </summary>
        public string mf_xml_retFeRecepEvento_anulacion
        {
            get
            {
                if (this.campos.ContainsKey("mf_xml_retFeRecepEvento_anulacion"))
                {
                    return this.campos["mf_xml_retFeRecepEvento_anulacion"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Like every getter here, an absent key yields an empty string, never null.
        /// </summary>
        public string dFecProc
        {
            get
            {
                if (this.campos.ContainsKey("dFecProc"))
                {
                    return this.campos["dFecProc"];
                }
                else
                {
                    return string.Empty;
                }
            }
        }
    }
}
