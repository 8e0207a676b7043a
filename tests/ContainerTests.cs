/*
 * Loads this assembly's components into the process-wide IocContainer once, through
 * ContainerFixture, then checks what the resulting ComponentManager holds: default and explicit
 * ids, generic closing, interface and abstract lookups, field injection, event and delegate
 * wiring, MethodRun threads, custom attribute levels and lifecycle events. Several results live in
 * static fields (log, RecordExplainer.seen, Starter.threadedRan, Consumer.instance) that are
 * written during that single load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using valdavio.container;
using valdavio.container.attr.client;
using valdavio.container.attr.custom;
using valdavio.container.attrexplainer;
using valdavio.container.manager.impl;
using valdavio.container.manager.model;
using Xunit;

namespace valdavio.tests
{
    public interface IGreeter { }
    public abstract class Shape { }

    /// <summary>
    /// The tests expect this to be registered under the id "alpha" and by its type, with both
    /// lookups returning one instance.
    /// </summary>
    [IocComponent] public class Alpha { }
    /// <summary>
    /// With an explicit id, the component is found as "named" and not as "beta".
    /// </summary>
    [IocComponent("named")] public class Beta { }
    /// <summary>
    /// The type argument closes the generic, so looking up Box&lt;&gt; yields a Box&lt;int&gt;.
    /// </summary>
    [IocComponent(typeof(int))] public class Box<T> { }
    [IocComponent, IocInterface(typeof(IGreeter))] public class Greeter : IGreeter { }
    [IocComponent, AbsClass(typeof(Shape))] public class Square : Shape { }
    /// <summary>
    /// IocTool marks it to receive the ComponentManager, which the test reads back through GetCm.
    /// </summary>
    [IocComponent, IocTool] public class Tool : IocComponentTool { }

    [IocComponent]
    public class Consumer
    {
        /// <summary>
        /// The constructor sets this, so the componentBeforeStart handler can reach the instance
        /// without the manager.
        /// </summary>
        public static Consumer instance;
        /// <summary>
        /// A bare Resource on a private field is filled by the field's type; the test reads it by
        /// reflection.
        /// </summary>
        [Resource] private Alpha byFieldType;
        [Resource("named")] public object byId;
        [Resource(typeof(IGreeter))] public object byType;
        public Consumer() { instance = this; }
    }

    [IocComponent]
    public class Publisher
    {
        public event Action<string> said;
        public Func<string, string> callback;
        public void Say(string s) { said(s); }
    }

    [IocComponent]
    public class Subscriber
    {
        public string heard;
        /// <summary>
        /// EventMethod subscribes this method to Publisher.said, and DelegateMethod assigns
        /// OnCallback to Publisher.callback, so both calls reach this instance.
        /// </summary>
        [EventMethod(typeof(Publisher), "said")] public void OnSaid(string s) { heard = "event " + s; }
        [DelegateMethod(typeof(Publisher), "callback")] public string OnCallback(string s) { return heard = "delegate " + s; }
    }

    [IocComponent]
    public class Starter
    {
        /// <summary>
        /// It is static so the test can wait on it; Threaded runs on another thread and may finish
        /// after loading returns.
        /// </summary>
        public static readonly ManualResetEventSlim threadedRan = new ManualResetEventSlim();
        public int inlineThreadId;
        public string threadName;
        [Resource] public Alpha alpha;
        /// <summary>
        /// Runs on the loading thread and logs whether alpha was injected before it ran, which the
        /// test expects to be true.
        /// </summary>
        [MethodRun] public void Inline()
        {
            inlineThreadId = Environment.CurrentManagedThreadId;
            ContainerFixture.log.Add("methodRun " + (alpha != null));
        }
        /// <summary>
        /// Passing true makes it run on a separate thread, which the test expects to be named
        /// "Threaded InitRun".
        /// </summary>
        [MethodRun(true)] public void Threaded()
        {
            threadName = Thread.CurrentThread.Name;
            threadedRan.Set();
        }
    }

    /// <summary>
    /// Levels Lv1 to Lv3 order the explainers. Custom lists these attributes as Last, Failing,
    /// First, yet seen ends up as First then Last, and the exception from Failing's explainer is
    /// written to the console while Last still runs.
    /// </summary>
    [CustomIocAttr(CusAttrExplainLv.Lv1), BindingExplainer(typeof(RecordExplainer), AttrTypeInfo.Type)]
    public class First : Attribute { }
    [CustomIocAttr(CusAttrExplainLv.Lv2), BindingExplainer(typeof(FailExplainer), AttrTypeInfo.Type)]
    public class Failing : Attribute { }
    [CustomIocAttr(CusAttrExplainLv.Lv3), BindingExplainer(typeof(RecordExplainer), AttrTypeInfo.Type)]
    public class Last : Attribute { }

    [Explainer]
    public class RecordExplainer : AbsAttrExplainer
    {
        public static readonly List<string> seen = new List<string>();
        public override void ExplainType(Type t, object src, Attribute attr) { seen.Add(attr.GetType().Name); }
    }

    [Explainer]
    public class FailExplainer : AbsAttrExplainer
    {
        public override void ExplainType(Type t, object src, Attribute attr) { throw new InvalidOperationException("explainer failed"); }
    }

    [IocComponent, Last, Failing, First] public class Custom { }

    /// <summary>
    /// The container is one per process, so it loads this assembly once for all the tests.
    /// </summary>
    public class ContainerFixture
    {
        public static readonly List<string> log = new List<string>();
        public ComponentManager cm;
        public readonly string output;
        /// <summary>
        /// The field initializer runs on the thread that builds the fixture, the same thread that
        /// calls LoadNameSpaces below.
        /// </summary>
        public readonly int loadThreadId = Environment.CurrentManagedThreadId;

        public ContainerFixture()
        {
            // The assembly name serves as the namespace to scan for components, custom attributes
            // and explainers.
            var name = typeof(ContainerFixture).Assembly.GetName().Name;
            var config = new ConfigManager();
            config.SetCusAttrNameSpace(name);
            config.SetCusExplainersNameSpace(name);
            var container = IocContainer.GetInstance();
            container.SetConfigManager(config);
            container.onbeforeLoad += () => log.Add("before");
            // Reading Consumer.instance.byId here shows whether resources are injected before this
            // event fires.
            container.componentBeforeStart += () => log.Add("start " + (Consumer.instance.byId != null));
            container.onLoadComplete += cm => { log.Add("complete"); this.cm = cm; };
            var console = Console.Out;
            var writer = new StringWriter();
            // Console output is captured during loading so the failing explainer's message can be
            // checked; the finally block restores the original writer even if loading throws.
            Console.SetOut(writer);
            try
            {
                container.LoadNameSpaces(name);
            }
            finally
            {
                Console.SetOut(console);
            }
            output = writer.ToString();
        }
    }

    /// <summary>
    /// xUnit creates one ContainerFixture for this class and passes it to every test, so the
    /// container loads only once.
    /// </summary>
    public class ContainerTests : IClassFixture<ContainerFixture>
    {
        private readonly ContainerFixture fx;
        private readonly ComponentManager cm;

        public ContainerTests(ContainerFixture fx)
        {
            this.fx = fx;
            this.cm = fx.cm;
        }

        [Fact]
        public void ComponentsAreRegisteredByDefaultIdExplicitIdAndType()
        {
            Assert.IsType<Alpha>(cm.GetById("alpha"));
            Assert.Same(cm.GetById("alpha"), cm.GetByType(typeof(Alpha)));
            Assert.IsType<Beta>(cm.GetById("named"));
            Assert.Null(cm.GetById("beta"));
        }

        [Fact]
        public void GenericComponentIsClosedWithItsTypes()
        {
            Assert.IsType<Box<int>>(cm.GetByType(typeof(Box<>)));
        }

        [Fact]
        public void ResourceFillsFieldsByFieldTypeIdAndType()
        {
            var consumer = (Consumer)cm.GetById("consumer");
            var privateField = typeof(Consumer).GetField("byFieldType", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.Same(cm.GetById("alpha"), privateField.GetValue(consumer));
            Assert.Same(cm.GetById("named"), consumer.byId);
            Assert.Same(cm.GetById("greeter"), consumer.byType);
        }

        [Fact]
        public void InterfaceAndAbstractClassResolveToTheComponent()
        {
            Assert.Same(cm.GetById("greeter"), cm.GetByType(typeof(IGreeter)));
            Assert.Same(cm.GetById("square"), cm.GetByType(typeof(Shape)));
        }

        [Fact]
        public void IocToolReceivesTheComponentManager()
        {
            Assert.Same(cm, ((Tool)cm.GetById("tool")).GetCm());
        }

        [Fact]
        public void MethodRunRunsInlineAndOnANamedThread()
        {
            var starter = (Starter)cm.GetById("starter");
            Assert.Equal(fx.loadThreadId, starter.inlineThreadId);
            // Waits up to 5000 ms because the threaded run may not have finished yet.
            Assert.True(Starter.threadedRan.Wait(5000));
            Assert.Equal("Threaded InitRun", starter.threadName);
        }

        [Fact]
        public void EventAndDelegateMethodsAreWiredToTheSource()
        {
            var publisher = (Publisher)cm.GetById("publisher");
            var subscriber = (Subscriber)cm.GetById("subscriber");
            publisher.Say("hi");
            Assert.Equal("event hi", subscriber.heard);
            Assert.Equal("delegate ho", publisher.callback("ho"));
        }

        [Fact]
        public void CustomAttributesRunByLevelAndAFailingExplainerIsLoggedAndSkipped()
        {
            Assert.Equal(new[] { "First", "Last" }, RecordExplainer.seen);
            Assert.Contains("explainer failed", fx.output);
        }

        [Fact]
        public void LifecycleEventsFireInOrder()
        {
            // The whole log is compared, so nothing else may add to it.
            Assert.Equal(new[] { "before", "start True", "methodRun True", "complete" }, ContainerFixture.log);
        }
    }
}
