/*
 * Holds the attribute manager and the namespace lists searched for custom explainers and custom
 * attributes, each as a setter and getter pair.
 */
namespace valdavio.container.manager
{
    /// <summary>
    /// attrmanager-管理attr与与attrxplainer的映射
    /// </summary>
    public interface IConfigManager
    {
        void SetAttrManager(IAttrManager am);
        IAttrManager GetAttrManager();
        void SetCusExplainersNameSpace(params string[] nameSpaces);
        string[] GetCusExplainersNameSpace();
        void SetCusAttrNameSpace(params string[] nameSpaces);
        string[] GetCusAttrNameSpace();
    }
}
