/*
 * Holds a flat value and a percent for a RoleAttribute, with an optional lifetime in rounds.
 * SetValue and SetPercent ask the owner to recompute, so SetOwner must be called before either of
 * them.
 */
namespace RensaNix.SyreTia.Role
{
    public class AttributeModifier
    {
        private int _roundTime;
        private float _value;
        private float _percent;
        private RoleAttribute _owner;

        public AttributeModifier(float value, float percent = 0, int roundTime = -1)
        {
            _value = value;
            _percent = percent;
            _roundTime = roundTime;
        }

        public float Value => _value;
        public float Percent => _percent;
        public int RoundTime => _roundTime;
        public RoleAttribute Owner => _owner;

        public void SetValue(float value)
        {
            _value = value;
            _owner.UpdateValues();
        }

        public void SetPercent(float percent)
        {
            _percent = percent;
            _owner.UpdateValues();
        }

        public void SetOwner(RoleAttribute owner)
        {
            _owner = owner;
        }
        
        public void Tick()
        {
            // A negative round count, such as the default -1, never decrements and never times
            // out; a count of 2 becomes 1, then 0, after which IsTimeout returns true.
            if (_roundTime > 0)
                _roundTime--;
        }
        
        public bool IsTimeout()
        {
            return _roundTime == 0;
        }
    }
}
