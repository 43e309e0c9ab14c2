/*
 * Contract for a shape-owned transformation that applies, updates from another, saves settings as
 * text and clones.
 */
namespace ZalleLia
{
    public interface ITransform
    {
        IShape parentShape
        {
            get;
            set;
        }
        
        bool transform();
        void update(ITransform tran);
        string getSaveSettingsStr();
        ITransform clone();
    }
}
