/*
 * Contract to render an MFObject as INI text, plus an Initialize hook.
 */
namespace FacturacionSDK
{
    public interface IPlugin
    {
        string ToIni(MFObject nodo);
        void Initialize();
    }
}
