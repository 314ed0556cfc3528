/*
 * Wraps MFObject.ToIni as an IPlugin; GeneraINI uses a fresh instance to render each section.
 */
namespace FacturacionSDK
{
    #region Apartados

    internal class Apartado : IPlugin
    {
        public Apartado()
        {

        }

        public void Initialize()
        {

        }

        public string ToIni(MFObject  nodo)
        {
            return nodo.ToIni();
        }
    }

    #endregion
}
