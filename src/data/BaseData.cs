/*
 * Stores an id, -1 until set, and a 32-bit flag word; subclasses override the timing and check
 * hooks, which default to 0 or false.
 */
namespace data
{
    public class BaseData
    {
        internal static main.AppData apdat_;

        public int id_, flag_;

        public BaseData()
        {
            apdat_ = main.AppData.GetInstance();

            id_ = -1;
            flag_ = 0;
        }

        public bool Check(int bit) { return (flag_ & (1 << bit)) != 0; }

        public virtual int GetTiming() { return 0; }

        public virtual bool CheckTerm() { return false; }

        public virtual bool CheckNotFind() { return false; }

        /// <summary>
        /// The bit index is taken modulo 32, so FlagOn(33) sets bit 1.
        /// </summary>
        public void FlagOn(int bit) { flag_ |= 1 << (bit & 0x1F); }

        public void FlagOff(int bit) { flag_ &= ~(1 << (bit & 0x1F)); }
    }
}
