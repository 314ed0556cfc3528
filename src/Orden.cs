/*
 * Ranks section names by an integer and returns them in ascending rank. AgregaValor records each
 * name once, Ordenar sorts, and Limpiar resets all three collections. Because catalogos uses
 * Dictionary.Add, adding a name twice without a Limpiar in between throws ArgumentException.
 */
using System.Collections.Generic;
using System.Linq;

namespace FacturacionSDK
{
    #region Clase auxiliar de Ordenamiento

    internal class Orden
    {
        private Dictionary<string, int> catalogos;
        private List<string> apartados;
        private List<int> valores;

        public Orden()
        {
            catalogos = new Dictionary<string, int>();
            apartados = new List<string>();
            valores = new List<int>();
        }

        public void AgregaValor(string apartado, int numOrden)
        {
            catalogos.Add(apartado, numOrden);
            apartados.Add(apartado);
            valores.Add(numOrden);
        }

        public void Limpiar()
        {
            this.Catalogos.Clear();

            this.Apartados.Clear();

            this.valores.Clear();
        }

        public Dictionary<string, int> Catalogos
        {
            set { catalogos = value; }
            get { return catalogos; }
        }

        public List<string> Apartados
        {
            set { apartados = value; }
            get { return apartados; }
        }

        /// <summary>
        /// OrderBy is stable, so names with equal ranks keep catalogos enumeration order. The
        /// apartados list is rebuilt in sorted order and returned by reference, so a later Limpiar
        /// or AgregaValor changes the list the caller holds.
        /// </summary>
        public List<string> Ordenar()
        {
            var ordenados = catalogos.OrderBy(cat => cat.Value);

            apartados.Clear();
            valores.Clear();

            foreach (KeyValuePair<string, int> apartado in ordenados)
            {
                apartados.Add(apartado.Key);
                valores.Add(apartado.Value);
            }

            return apartados;

        }
    }

    #endregion
}
