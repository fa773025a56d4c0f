/*
 * A plain holder that pairs an equipment id and class id with one Vocabulary value.
 */
using RensaNix.SyreTia.Ability.Condition;

namespace RensaNix.SyreTia.Data
{
    internal class EquipSplit
    {
        public int Id;
        public int Class;
        public Vocabulary VocabularyIns;

        public EquipSplit(int id, int classId, Vocabulary vocabulary)
        {
            Id = id;
            Class = classId;
            VocabularyIns = vocabulary;
        }
    }
}
