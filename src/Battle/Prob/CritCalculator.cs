/*
 * Tracks a crit chance that grows on every miss and drops back after every hit, starting from the
 * panel value of a role attribute. The constructor subscribes to that attribute so later panel
 * changes feed the increment, while the CurrentCrit setter pushes each new chance to
 * CritChangeListener subscribers.
 */
using System;
using RensaNix.SyreTia.Role;
using RensaNix.SyreTia.UI;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Battle.Prob
{
    public class CritCalculator
    {
        private RoleAttribute _critAttr;

        private float _panelCrit;
        
        private float _currentCrit;
        public float CurrentCrit
        {
            get => _currentCrit;
            set
            {
                _currentCrit = value;
                _critChangeListener?.Invoke(_currentCrit);
            }
        }

        private UIFormPlayerController _uiFormPlayerController;
        
        public CritCalculator(RoleAttribute critAttr)
        {
            _critAttr = critAttr;
            _critAttr.AddListener(HandleCritChange, true);
            // Both values start equal; HandleCritChange later updates only the panel value, so the
            // running chance keeps whatever bonus it has built up.
            _panelCrit = _critAttr.CurrentValue;
            _currentCrit = _panelCrit;
        }

        private event Action<float> _critChangeListener;
        public event Action<float> CritChangeListener
        {
            add
            {
                _critChangeListener += value;
                // A new subscriber is called at once with the current chance, so it has a value
                // before the next change.
                value.Invoke(_currentCrit);
            }
            remove => _critChangeListener -= value; 
        }

        private void HandleCritChange(object sender, AttributeChangeEventArgs args)
        {
            _panelCrit = args.CurrentValue;
        }
        
        public bool CheckCrit()
        {
            // With a panel of 0.1, a miss raises the chance to 0.2, another to 0.3, and a hit then
            // resets it to 0.1.
            var isCrit = ZzRandom.Value <= CurrentCrit;
            
            if (isCrit)
            {
                CurrentCrit = _panelCrit;
            }
            else
            {
                CurrentCrit += _panelCrit;
                
            }
            
            return isCrit;
        }

        public void AddCrit()
        {
            CurrentCrit += _panelCrit;
        }

        public void AddCrit(float crit)
        {
            CurrentCrit += crit;
        }
    }
}
