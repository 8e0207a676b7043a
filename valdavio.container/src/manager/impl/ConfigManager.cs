/*
 * Holds the settings ComponentManager reads at load: the attribute manager and the assemblies to
 * search for user explainers and attributes. The two name arrays stay null until set, and
 * ComponentManager skips null or empty ones.
 */
using System;

namespace valdavio.container.manager.impl
{
    public class ConfigManager: IConfigManager
    {
        private IAttrManager am;
        private String[] cusAttrNameSpaces;
        private String[] cusExplainerNameSpaces;
        public IAttrManager GetAttrManager()
        {
            // When none was set, a new AttrManager is returned on each call and not stored, so
            // separate loads start with empty mappings.
            if (this.am == null)
            {
                return new AttrManager();
            }
            return am;
        }

        public void SetAttrManager(IAttrManager am)
        {
            this.am = am;
        }
        public void SetCusExplainersNameSpace(params String[] nameSpaces)
        {
            cusExplainerNameSpaces = nameSpaces;
        }

        public String[] GetCusExplainersNameSpace()
        {
            return cusExplainerNameSpaces;
        }

        public void SetCusAttrNameSpace(params String[] nameSpaces)
        {
            cusAttrNameSpaces = nameSpaces;
        }

        public String[] GetCusAttrNameSpace()
        {
            return cusAttrNameSpaces;
        }
    }
}
