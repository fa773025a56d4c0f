using com.ootii.Messages;
using UniRx;
using RensaNix.SyreTia.Ability;
using RensaNix.SyreTia.Dice;
using RensaNix.SyreTia.Role;

namespace RensaNix.SyreTia.Battle.Ability.Dice
{
    /// <summary>
    /// 其他骰子销毁时，自身点数 +n
    /// </summary>
    public class IncreasePointDiceDestroy : BaseDiceAbility
    {
        private int _pointUpEachDice;

        private DiceAbilityType _type = DiceAbilityType.IncreasePointDiceDestroy;

        public IncreasePointDiceDestroy()
        {
        }

        public override DiceAbilityType Type => _type;

        public override bool HasAnimation { get; protected set; }

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);

            _pointUpEachDice = (int)parameters[0];
        }

        public override void AfterDiceToss(RoleEntity role, DiceEntity diceEntity)
        {
            MessageDispatcher.AddListenerImmediate("DiceDestroy", HandleDiceDestroyEvent);
        }

        public override void OnDestroy()
        {
            MessageDispatcher.RemoveListenerImmediate("DiceDestroy", HandleDiceDestroyEvent);
        }

        private void HandleDiceDestroyEvent(IMessage message)
        {
            if (message.Data != _diceEntity)
            {
#if !ONLY_DATA

                CastParseEffect(null, null).ToObservable().Subscribe();

#endif

                // 真实修改数据
                _diceEntity.SetBasePoint(_diceEntity.Point + _pointUpEachDice, true);
#if !ONLY_DATA
                _diceEntity.Owner.UIForm.UpdateSiteUI();
#endif
            }
        }

        public override string Desc => ConstructDesc(ToAbsInt(_pointUpEachDice));

        public override string CompareInfo<T>(T other, CompareType type)
        {
            return ConstructDesc(CompareAbsInt(type, _pointUpEachDice, (other as IncreasePointDiceDestroy)._pointUpEachDice));
        }
    }
}
