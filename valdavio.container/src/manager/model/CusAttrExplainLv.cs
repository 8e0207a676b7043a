/*
 * Five explain levels numbered 0 through 4, with DeFault as zero.
 */
namespace valdavio.container.manager.model
{
    public enum CusAttrExplainLv
    {
        DeFault=0,Lv1=1,Lv2=2,Lv3=3,Lv4=4
    }
}
