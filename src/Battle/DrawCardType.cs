/*
 * Names three kinds of card draw: normal, ability card and discard.
 */
namespace RensaNix.SyreTia.Battle
{
    public enum DrawCardType
    {
        Normal,             //常规
        Ability,            //技能卡
        Discard,            //弃牌
    }
}
