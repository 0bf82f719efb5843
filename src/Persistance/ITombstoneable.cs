/*
 * Declares two methods, Deactive and Active, for implementing types to supply.
 */
namespace ELREBEX.Framework.Persistance
{
    public interface ITombstoneable
    {
        void Deactive();
        void Active();
    }
}
