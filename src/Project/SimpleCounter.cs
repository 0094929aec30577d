/*
 * Counter kept in one int field: Update adds the amount, which may be negative, and Reset sets it
 * back to 0.
 */
namespace Project 
{
    public class SimpleCounter : ICounter, IResettable
    {
        private int _value = 0;
        
        public void Update(int amount)
        {
            _value += amount;
        }
        
        public void Reset()
        {
            _value = 0;
        }
        
        public int Value
        {
            get { return _value; }
        }
    }
}
