/*
 * Declares lifecycle callback signatures: two parameterless hooks, one before start and one before
 * load, and one receiving the ComponentManager after loading completes.
 */
using valdavio.container.attr.custom;
using valdavio.container.attrexplainer;
using valdavio.container.attrexplainer.impl;
using valdavio.container.manager.impl;
using valdavio.container.manager.model;

namespace valdavio.container
{
    public delegate void ComponentBeforeStart();
    public delegate void OnLoadComplete(ComponentManager cm);


    public delegate void OnbeforeLoad();

}
