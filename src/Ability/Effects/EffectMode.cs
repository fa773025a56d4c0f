/*
 * Lists how an ability effect is shown: effect only, self cast, or an object moving to a target.
 */
namespace RensaNix.SyreTia.Ability.Effects
{
    public enum EffectMode
    {
        None,

        //只执行效果
        CastEffect,

        //抛物线运动到目标
        Projectile,

        //释放点在角色自己，直接调用特效
        SelfCast,

        //新建一个物体，运动到目标，然后调用特效
        TargetProjectile,

        //当前手牌骰子→运动到场地
        OriginTargetProject
    }
}
