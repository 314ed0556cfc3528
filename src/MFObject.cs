/*
 * Holds one named INI section as a tree of string attributes and child objects keyed by name, and
 * renders the whole tree as INI text. ToIni writes this object's header and key=value lines, then
 * hands each child to ToIniSubNodos, which recurses with a dotted path. A child keyed "0" under
 * "conceptos" gets the header [conceptos.0], and its own child "impuestos" gets
 * [conceptos.0.impuestos]. Each line is preceded by CRLF rather than followed by one, so the text
 * starts with the header and never ends with a line break. Attributes and children come out in
 * dictionary enumeration order.
 */
using System;
using System.Collections.Generic;

namespace FacturacionSDK
{
    public class MFObject
    {
        /// <summary>
        /// Section name, and also the key a parent or MFSDK stores this object under when it is
        /// added.
        /// </summary>
        private string apartado;
        private Dictionary<string, string> atributos;
        private Dictionary<string, MFObject> subnodos;
        /// <summary>
        /// Scratch buffer for ToIniSubNodos, overwritten on each call to that method on this
        /// instance.
        /// </summary>
        private string lineas; 

        public MFObject(string ap)
        {
            apartado = ap;
            atributos = new Dictionary<string, string>();
            subnodos = new Dictionary<string, MFObject>();
            lineas = "";
        }

        /// <summary>
        /// Keys the child by its current Apartado, so a second child with the same name makes
        /// Dictionary.Add throw ArgumentException. Renaming the child later does not change its
        /// key, and that key is what the dotted header uses.
        /// </summary>
        public void AgregaSubnodo(MFObject subnodo)
        {
            subnodos.Add(subnodo.Apartado, subnodo);
        }

        /// <summary>
        /// Missing keys read as an empty string rather than throwing. Assignment adds or
        /// overwrites, so setting the same key twice keeps only the last value.
        /// </summary>
        public string this[string indice]
        {
            set
            {
                if (atributos.ContainsKey(indice))
                {
                    atributos[indice] = value;
                }
                else
                {
                    atributos.Add(indice, value);
                }
            }
            get
            {
                if (atributos.ContainsKey(indice))
                {
                    return atributos[indice];
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public String Apartado
        {
            set { apartado = value; }
            get { return apartado; }
        }

        public Dictionary<string, string> Atributos
        {
            set { atributos = value; }
            get { return atributos; }
        }

        public Dictionary<string, MFObject> Subnodos
        {
            set { subnodos = value; }
            get { return subnodos; }
        }

        /// <summary>
        /// Returns the runtime type name, not the section name or its content.
        /// </summary>
        public override string ToString()
        {
            return this.GetType().Name;
        }

        public string ToIni()
        {
            string ini = "";
            string apartados = Apartado;

            ini += "[" + apartados + "]";

            // CRLF goes before each pair, so no blank line follows the header and the result has
            // no trailing break.
            foreach (KeyValuePair<string, string> pair in this.Atributos)
            {
                ini += "\r\n";
                ini += pair.Key + "=" + pair.Value;
            }

            if (subnodos.Count > 0)
            {
                foreach (KeyValuePair<string, MFObject> subNodoPair in subnodos)
                {
                    ini += subNodoPair.Value.ToIniSubNodos(apartados + "." + subNodoPair.Key, subNodoPair.Value);
                }
            }

            return ini;
        }

        /// <summary>
        /// Builds the text afresh in this instance's lineas field and returns it. The parent appends
        /// the child's returned text into its own lineas, so each level accumulates everything
        /// beneath it.
        /// </summary>
        protected string ToIniSubNodos(string apartados, MFObject subnodo)
        {
            // Starting with CRLF puts this header on a new line after whatever the caller has
            // already written.
            lineas = "\r\n";

            lineas += "[" + apartados + "]";

            foreach (KeyValuePair<string, string> pair in subnodo.Atributos)
            {
                lineas += "\r\n";

                lineas += pair.Key + "=" + pair.Value.ToString();
            }

            foreach (KeyValuePair<string, MFObject> subNodoPair in subnodo.Subnodos)
            {
                // The path is extended for one child and restored afterwards, so siblings a and b
                // under x get x.a and x.b rather than x.a.b.
                string apartadosPadre = apartados;

                apartados = apartados + "." + subNodoPair.Key;

                // Each child returns the full text of its own subtree, which is appended here.
                // Recursion depth follows the depth of the tree.
                lineas += subNodoPair.Value.ToIniSubNodos(apartados, subNodoPair.Value);

                apartados = apartadosPadre;
            }


            return lineas;
        }


    }
}
