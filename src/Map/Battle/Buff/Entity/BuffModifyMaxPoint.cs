/*
 * Raises the maximum of every normal card point entry on the owner during Init, and lowers it by
 * the same amount during Destroy. The class does not override CanMerge, and the combined
 * description sums the amounts of all listed instances.
 */
using System.Collections.Generic;
using System.Linq;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Map.Battle.Buff.Entity
{
    // 提升卡片最大点数
    public class BuffModifyMaxPoint : BaseBuffEntity
    {
        private int _value;

        public override BuffVariety Variety => BuffVariety.ModifyMaxPoint;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _value = (int)parameters[0];
        }

        public override void Init()
        {
            var cardPoint = Owner.NormalCardPointDatas;
            // Destroy subtracts the same _value, so Init and Destroy must run in pairs. For
            // example, MaxValue 10 with _value 2 becomes 12, and Destroy returns it to 10.
            cardPoint.ForEach(data => { data.MaxValue += _value; });
        }

        public override void Destroy()
        {
            var cardPoint = Owner.NormalCardPointDatas;
            cardPoint.ForEach(data => { data.MaxValue -= _value; });
        }

        public override string Description => ConstructDescription(_value.ToSign());

        public override string CombineDesc(List<BaseBuffEntity> entities)
        {
            var value = entities.Cast<BuffModifyMaxPoint>().Sum(buff => buff._value);
            return ConstructDescription(value.ToSign());
        }
    }
}
