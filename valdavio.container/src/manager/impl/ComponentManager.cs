/*
 * Builds the container. Load creates each component class found in the given assemblies, loads
 * explainer instances, and maps attribute classes to explainers. It then collects each attribute
 * on component types, fields, events and methods and runs its explainer in sorted phases.
 * Components are stored by id and by type, and explainers receive this manager so they can look up
 * and register components. The phases run in a fixed order: types, fields, events, the
 * componentBeforeStart hook, then methods, so later phases see type-phase registrations.
 */
using valdavio.container.attr.client;
using valdavio.container.attrexplainer;
using valdavio.container.manager.model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace valdavio.container.manager.impl
{
    public class ComponentManager
    {
        /// <summary>
        /// Optional hook invoked once per Load, between the event and method phases.
        /// </summary>
        private ComponentBeforeStart componentBeforeStart;
        /// <summary>
        /// Component instances keyed by id; a failed creation stores null here.
        /// </summary>
        private Hashtable id_components = new Hashtable();
        /// <summary>
        /// Component instances keyed by their declared class, plus any extra types added through
        /// AddType; GetByType looks only here.
        /// </summary>
        private Hashtable type_components = new Hashtable();
        /// <summary>
        /// Explainer instances keyed by explainer id, filled by LoadAttrExplainers and read by
        /// LoadCusAttr.
        /// </summary>
        private Hashtable explainers = new Hashtable();
        private IConfigManager configManager;
        private IAttrManager am;
        /// <summary>
        /// Passed to Assembly.Load as an assembly name, so the built-in explainers and attributes
        /// come from the assembly of this name.
        /// </summary>
        private const string attrNamespace = "valdavio.container";
        private const string explainerNamespace = "valdavio.container";
        public ComponentManager()
        {
        }

        public ComponentManager(ComponentBeforeStart componentBeforeStart)
        {
            this.componentBeforeStart = componentBeforeStart;
        }

        /// <summary>
        /// Returns null for an unknown id or for a component whose creation failed.
        /// </summary>
        public object GetById(String componentAttrId)
        {
            return this.id_components[componentAttrId];
        }
        public object GetByType(Type t)
        {
            return this.type_components[t];
        }

        public void AddType(Type t,object obj)
        {
            // Overwrites any component already stored under t.
            type_components[t] = obj;
        }

        /// <summary>
        /// Must run before Load, because Load uses both configManager and am.
        /// </summary>
        public void SetConfigManager(IConfigManager configManager)
        {
            this.configManager = configManager;
            this.am = configManager.GetAttrManager();
        }
        public void Load(params string[] namespaces)
        {
            Console.WriteLine("1.循环加载命名空间");
            // Each name goes to Assembly.Load, so it must be an assembly name; a load failure is
            // not caught and ends Load.
            foreach (String nameSpace in namespaces)
            {
                Assembly assem = Assembly.Load(nameSpace);
                Type[] types = assem.GetTypes();
                foreach (var t in types)
                {
                    var attr = t.GetCustomAttribute(typeof(IocComponent));
                    if (attr != null)
                    {
                        IocComponent ia = (IocComponent)attr;
                        var ci = ia.componentId;
                        if (string.IsNullOrEmpty(ci))
                        {
                            // Default id is the class name with its first letter lowercased, e.g.
                            // OrderService gives orderService.
                            ci = t.Name.Substring(0, 1).ToLower() + t.Name.Substring(1);
                        }
                        object obj = null;
                        try
                        {
                            // Creation needs a public parameterless constructor. If that is
                            // missing, or the generic arguments don't fit, the exception is logged
                            // and obj stays null.
                            if (ia.genericTypes == null)
                            {
                                obj = assem.CreateInstance(t.FullName);
                            }
                            else
                            {
                                Type newT = t.MakeGenericType(ia.genericTypes);
                                obj = assem.CreateInstance(newT.FullName);
                            }
                           
                        }catch(Exception ex)
                        {
                            Console.WriteLine("对象创建失败，" + t.FullName);
                            Console.WriteLine(ex);
                        }

                        // A repeated id keeps only the last component under that id, though each
                        // class still keeps its own by-type entry.
                        if (id_components.ContainsKey(ci))
                        {
                            Console.WriteLine("----警告：" + id_components[ci]?.GetType().FullName + "与" + t.FullName + "的IocComponet[componentId]重复，前者将会被后者覆盖");
                        }
                        id_components[ci] = obj;
                        // Keyed by the declared class, so a generic component is found through its
                        // open definition, not through the closed type that was created.
                        type_components[t] = obj;
                    }
                }
            }
          
            
            Console.WriteLine("2.1 加载自有解释器");
            // Explainers must load before attributes, since LoadCusAttr resolves each binding
            // against the explainers table.
            LoadAttrExplainers(explainerNamespace);
            Console.WriteLine("2.2 加载用户自定义解释器");
            // User explainer assemblies load after the built-in one. LoadAttrExplainers keeps the
            // first explainer per id, so a user explainer cannot replace a built-in one with the
            // same id.
            var cusExplainerNamespaces = configManager.GetCusExplainersNameSpace();
            if (cusExplainerNamespaces != null && cusExplainerNamespaces.Length > 0)
            {
                foreach (var ns in cusExplainerNamespaces)
                {
                    LoadAttrExplainers(ns);
                }
            }


            Console.WriteLine("3.1 加载自有特性");
            LoadCusAttr(attrNamespace);
            Console.WriteLine("3.2 加载用户自定义特性");
            // User attribute assemblies load after the built-in one, so with AttrManager a second
            // binding for the same attribute type replaces the first.
            var cusAttrNamespaces = configManager.GetCusAttrNameSpace();
            if (cusAttrNamespaces != null && cusAttrNamespaces.Length > 0)
            {
                foreach(var ns in cusAttrNamespaces)
                {
                    LoadCusAttr(ns);
                }
            }

            Console.WriteLine("3.3 循环遍历组件 找出自定义的特性");

            List<AttrExplainModel<Type>> TList = new List<AttrExplainModel<Type>>();
            List<AttrExplainModel<FieldInfo>> FList = new List<AttrExplainModel<FieldInfo>>();
            List<AttrExplainModel<EventInfo>> EvList = new List<AttrExplainModel<EventInfo>>();
            List<AttrExplainModel<MethodInfo>> MList = new List<AttrExplainModel<MethodInfo>>();

            // Only id_components is scanned, so types added through AddType are not scanned again.
            // The hashtable's order sets the starting order of each list.
            foreach (DictionaryEntry item in this.id_components)
            {
                var value = item.Value;
                // Null entries come from failed creation and are skipped.
                if (value == null)
                {
                    continue;
                }
                // Attributes are read from the runtime type, which for a generic component is the
                // closed type.
                var t = value.GetType();
                var typeAttrs = t.GetCustomAttributes();
                foreach (var e in typeAttrs)
                {
                    // Any attribute without a type-scope explainer, IocComponent included, is
                    // ignored.
                    IAttrExplainer explainer= am.FindExplainer(AttrTypeInfo.Type, e.GetType());
                    if (explainer != null)
                    {
                        AttrExplainModel<Type> aem = new AttrExplainModel<Type>(e, explainer, t, value);
                        TList.Add(aem);
                    }
                }

                // Public and non-public instance fields are scanned, but GetFields does not return
                // private fields declared in base classes.
                var fields = t.GetFields(BindingFlags.Instance| BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetField | BindingFlags.ExactBinding);
                foreach(var f in fields)
                {
                    var fas = f.GetCustomAttributes();
                    foreach (var fae in fas)
                    {
                        IAttrExplainer explainer = am.FindExplainer(AttrTypeInfo.Field, fae.GetType());
                        if (explainer != null)
                        {
                            AttrExplainModel<FieldInfo> aem = new AttrExplainModel<FieldInfo>(fae, explainer, f, value);
                            FList.Add(aem);
                        }
                    }
                }

                // GetEvents and GetMethods with no flags return only public members, so attributes
                // on non-public events or methods are never explained.
                var events= t.GetEvents();
                foreach(var eve in events)
                {
                    var evs = eve.GetCustomAttributes();
                    foreach(var eves in evs)
                    {
                        IAttrExplainer explainer = am.FindExplainer(AttrTypeInfo.Event, eves.GetType());
                        if (explainer != null)
                        {
                            AttrExplainModel<EventInfo> aem = new AttrExplainModel<EventInfo>(eves, explainer, eve, value);
                            EvList.Add(aem);
                        }
                    }
                }

                var methods= t.GetMethods();
                foreach(var mtd in methods)
                {
                    var mts = mtd.GetCustomAttributes();
                    foreach(var mtes in mts)
                    {
                        IAttrExplainer explainer = am.FindExplainer(AttrTypeInfo.Method, mtes.GetType());
                        if (explainer != null)
                        {
                            AttrExplainModel<MethodInfo> aem = new AttrExplainModel<MethodInfo>(mtes, explainer, mtd, value);
                            MList.Add(aem);
                        }
                    }
                }
            }

            Console.WriteLine("3.4 给List 排序");
            // Orders entries by the CustomIocAttr level of each attribute's class, by subtracting
            // the enum values: levels with underlying values 1 and 3 give -2, so the first sorts
            // earlier. With AttrManager, each attribute reaching these lists was bound in
            // LoadCusAttr, which requires CustomIocAttr, so the lookup finds one.
            Comparison<AttrExplainModel<Type>> comparisonType = (AttrExplainModel<Type> a1, AttrExplainModel<Type> a2) => {
                Attribute b1 = a1.attr;
                Attribute b2 = a2.attr;
                var bb1 = b1.GetType().GetCustomAttribute<CustomIocAttr>();
                var bb2 = b2.GetType().GetCustomAttribute<CustomIocAttr>();
                return bb1.cael - bb2.cael;
            };

            Comparison<AttrExplainModel<FieldInfo>> comparisonField = (AttrExplainModel<FieldInfo> a1, AttrExplainModel<FieldInfo> a2) => {
                Attribute b1 = a1.attr;
                Attribute b2 = a2.attr;
                var bb1 = b1.GetType().GetCustomAttribute<CustomIocAttr>();
                var bb2 = b2.GetType().GetCustomAttribute<CustomIocAttr>();
                return bb1.cael - bb2.cael;
            };

            Comparison<AttrExplainModel<EventInfo>> comparisonEvent = (AttrExplainModel<EventInfo> a1, AttrExplainModel<EventInfo> a2) => {
                Attribute b1 = a1.attr;
                Attribute b2 = a2.attr;
                var bb1 = b1.GetType().GetCustomAttribute<CustomIocAttr>();
                var bb2 = b2.GetType().GetCustomAttribute<CustomIocAttr>();
                return bb1.cael - bb2.cael;
            };

            Comparison<AttrExplainModel<MethodInfo>> comparisonMethod = (AttrExplainModel<MethodInfo> a1, AttrExplainModel<MethodInfo> a2) => {
                Attribute b1 = a1.attr;
                Attribute b2 = a2.attr;
                var bb1 = b1.GetType().GetCustomAttribute<CustomIocAttr>();
                var bb2 = b2.GetType().GetCustomAttribute<CustomIocAttr>();
                return bb1.cael - bb2.cael;
            };
            // List.Sort is not stable, so attributes of equal level may run in any order relative
            // to each other.
            TList.Sort(comparisonType);
            FList.Sort(comparisonField);
            EvList.Sort(comparisonEvent);
            MList.Sort(comparisonMethod);

            Console.WriteLine("4.1 先解释Type");
            // The type phase runs first, so AbsClass, IocInterface and IocTool registrations exist
            // before field, event and method explainers look components up.
            foreach (var e in TList)
            {
                // Each explanation is isolated: an exception is logged and the loop goes on with
                // the next entry.
                try {
                    e.explainer.ExplainType(e.dest, e.srcObj, e.attr);
                }catch(Exception ex)
                {
                    Console.WriteLine(ex);
                }
                
            }
            Console.WriteLine("4.2 解释Field");
            foreach (var e in FList)
            {
                try
                {
                    e.explainer.ExplainField(e.dest, e.srcObj, e.attr);
                }
                catch(Exception ex)
                {
                    Console.WriteLine(ex);
                }

            }
            Console.WriteLine("4.3 解释event");
            foreach (var e in EvList)
            {
                try
                {
                    e.explainer.ExplainEvent(e.dest, e.srcObj, e.attr);
                }catch(Exception ex)
                {
                    Console.WriteLine(ex);
                }
               
            }

            // The hook runs after types, fields and events are explained and before any method
            // explanation, so its handlers see wired fields and events but none of the
            // method-phase results.
            if (this.componentBeforeStart != null)
            {
                this.componentBeforeStart.Invoke();
            }
            Console.WriteLine("4.4 解释method");
            foreach (var e in MList)
            {
                try {
                    e.explainer.ExplainMethod(e.dest, e.srcObj, e.attr);
                }catch(Exception ex)
                {
                    // Logs the component's type with the error, to show which component failed.
                    Console.WriteLine(e.srcObj.GetType().ToString()+","+ ex);
                }
            }

        }
        /// <summary>
        /// Creates one instance for each class marked Explainer in the named assembly and stores it
        /// by id, which defaults to the class name with a lowercased first letter.
        /// </summary>
        private void LoadAttrExplainers(String nameSpace)
        {
            Assembly assem = Assembly.Load(nameSpace);
            Type[] types = assem.GetTypes();
            foreach (var t in types)
            {
                var attr = t.GetCustomAttribute(typeof(Explainer));
                if (attr != null)
                {
                    Explainer ia = (Explainer)attr;
                    var ci = ia.explainerId;
                    if (string.IsNullOrEmpty(ci))
                    {
                        ci = t.Name.Substring(0, 1).ToLower() + t.Name.Substring(1);
                    }
                    // The first explainer per id wins; later duplicates are skipped with a
                    // message.
                    if (explainers.ContainsKey(ci))
                    {
                        Console.WriteLine("explainerId:" + ci + "已存在");
                        continue;
                    }
                    var obj = assem.CreateInstance(t.FullName);
                    if(!(obj is IAttrExplainer))
                    {
                        Console.WriteLine(t.FullName + "未实现IAttrExplainer接口");
                        continue;
                    }
                    var explainer =(IAttrExplainer) obj;
                    // Gives the explainer this manager, which explainers use for GetByType and
                    // AddType.
                    explainer.SetIComponentManager(this);
                    explainers[ci] = explainer;

                }
            }
        }
        /// <summary>
        /// Maps each attribute class that carries both CustomIocAttr and BindingExplainer to an
        /// already-loaded explainer, under the scope named in BindingExplainer.
        /// </summary>
        private void LoadCusAttr(String nameSpace)
        {
            Assembly assem = Assembly.Load(nameSpace);
            Type[] types = assem.GetTypes();
            foreach (var t in types)
            {
                var attr = t.GetCustomAttribute(typeof(CustomIocAttr));
                if (attr != null)
                {
                    var attr2 = t.GetCustomAttribute(typeof(BindingExplainer));
                    if (attr2 == null)
                    {
                        continue;
                    }
                    BindingExplainer be = (BindingExplainer)attr2;
                    var explainer = be.explainerType;
                    var explainerId = be.explainerId;
                    if (string.IsNullOrEmpty(explainerId))
                    {
                        if (explainer == null)
                        {
                            Console.WriteLine(t.FullName + "未指定解释器的类名和id");
                            continue;
                        }
                        // Without an explicit id, the explainer type's name is converted as in
                        // LoadAttrExplainers, e.g. EventMethodExplainer gives
                        // eventMethodExplainer, so it matches that explainer's default id; the
                        // type itself is never instantiated here.
                        explainerId = explainer.Name.Substring(0, 1).ToLower() + explainer.Name.Substring(1);
                    }
                    var scopeType = be.scopeType;
                    // If no explainer has that id, the table yields null, a null is stored, and
                    // FindExplainer later skips the attribute.
                    this.am.Add(scopeType, t, (IAttrExplainer)explainers[explainerId]);
                }
            }
        }
    }
}
