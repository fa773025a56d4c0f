/*
 * Raises the minimum of every normal card point entry on the owner during Init, and takes the same
 * amount back during Destroy. The combined description sums the amounts of all listed instances
 * and formats the result with ToSign.
 */
using System.Collections.Generic;
using System.Linq;
using RensaNix.SyreTia.Battle;
using RensaNix.SyreTia.Utility;

namespace RensaNix.SyreTia.Map.Battle.Buff.Entity
{
    // 增加卡片最小点数
    public class BuffModifyMinPoint : BaseBuffEntity
    {
        private int _value;

        public override BuffVariety Variety => BuffVariety.ModifyMinPoint;

        public override void ParseParameters(float[] parameters)
        {
            base.ParseParameters(parameters);
            CheckParameters(1);
            _value = (int)parameters[0];
        }

        public override void Init()
        {
            var points = Owner.NormalCardPointDatas;
            // A negative parameter lowers the minimum instead. For example, MinValue 3 with _value
            // -1 becomes 2, and Destroy restores 3; each Init needs exactly one matching Destroy.
            points.ForEach(data => { data.MinValue += _value; });
        }

        public override void Destroy()
        {
            var cardPoints = Owner.NormalCardPointDatas;
            cardPoints.ForEach(data => { data.MinValue -= _value; });
        }

        public override string Description => ConstructDescription(_value.ToSign());

        public override string CombineDesc(List<BaseBuffEntity> entities)
        {
            var value = entities.Cast<BuffModifyMinPoint>().Sum(buff => buff._value);
            return ConstructDescription(value.ToSign());
        }
    }
}
