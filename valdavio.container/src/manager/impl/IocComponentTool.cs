/*
 * Holds the ComponentManager that IocToolExplainer passes in during the type phase; GetCm returns
 * null before then.
 */
namespace valdavio.container.manager.impl
{
    public class IocComponentTool
    {
        private ComponentManager cm;

        public void SetCm(ComponentManager cm)
        {
            this.cm = cm;
        }

        public ComponentManager GetCm()
        {
            return cm;
        }
    }
}
