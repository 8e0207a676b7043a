/*
 * Runs a method marked with MethodRun on its source object, either on a new thread or on the
 * caller's thread, chosen by the attribute's sync flag.
 */
using System;
using System.Reflection;
using valdavio.container.attrexplainer;
using valdavio.container.attr.client;
using valdavio.container.attr.custom;
using valdavio.container.manager.impl;
using valdavio.container.manager;

namespace valdavio.container.attrexplainer.impl
{
    [Explainer]
    public class MethodRunExplainer : AbsAttrExplainer
    {
        public override void ExplainMethod(MethodInfo method, object src, Attribute attr)
        {
            MethodRun methodRun = attr as MethodRun;
            bool sync = methodRun.sync;
            // The empty argument array means only parameterless methods can be invoked here.
            object[] param = new object[] { };
            // When sync is true the method runs on a new thread named after it, and this call
            // returns without waiting for it.
            if (sync)
            {
                new System.Threading.Thread(() =>
                {
                    method.Invoke(src, param);
                })
                { Name = method.Name + " InitRun"}.Start();
            }
            else
            {
                method.Invoke(src, param);
            }
        }
    }
}
