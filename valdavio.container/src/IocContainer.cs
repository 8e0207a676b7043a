/*
 * Front door of the container. One lazily created instance owns one ComponentManager. On
 * LoadNameSpaces it passes the current config manager into that manager, raises onbeforeLoad, runs
 * the load, then raises onLoadComplete with the manager.
 */
using valdavio.container.manager;
using valdavio.container.manager.impl;
using System;

namespace valdavio.container
{
    public class IocContainer
    {
        private IConfigManager configManager = new ConfigManager();
        private ComponentManager cm;
        private static IocContainer container;
        //加载之前
        public event OnbeforeLoad onbeforeLoad;
        //组件开始之前
        public event ComponentBeforeStart componentBeforeStart;
        //容器加载完成
        public event OnLoadComplete onLoadComplete;
        private IocContainer()
        {
            // The lambda reads componentBeforeStart when it fires, so handlers added after
            // construction still run during Load.
            this.cm = new ComponentManager(new ComponentBeforeStart(() => {
                if (componentBeforeStart != null)
                {
                    componentBeforeStart.Invoke();
                }
            }));
        }
        public static IocContainer GetInstance()
        {
            if (container == null)
            {
                container = new IocContainer();
            }
            return container;
        }

        /// <summary>
        /// Takes effect only on the next LoadNameSpaces call, which hands it to the component
        /// manager.
        /// </summary>
        public void SetConfigManager(IConfigManager configManager)
        {
            this.configManager = configManager;
        }

        public void LoadNameSpaces(params String[] nameSpaces)
        {
            cm.SetConfigManager(configManager);
            if (onbeforeLoad != null)
            {
                onbeforeLoad.Invoke();
            }
            cm.Load(nameSpaces);
            if (onLoadComplete != null)
            {
                onLoadComplete.Invoke(cm);
            }

        }

    }
}
