/*
 * A singleton MonoBehaviour with no members beyond its SingletonBehaviour base.
 */
using RensaNix.SyreTia.GameFramework.Template;

namespace RensaNix.SyreTia.Battle {
    public class MonoHelper : SingletonBehaviour<MonoHelper> {
    }
}
