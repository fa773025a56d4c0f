/*
 * Damage amount and critical-hit flag, handed to buffs through RaiseCastDamage.
 */
namespace RensaNix.SyreTia.Battle {
    public class DamageInfo {
        public int Damage;
        public bool IsCritical;
    }
}
