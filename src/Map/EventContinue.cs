/*
 * Keeps a player buff or debuff that lasts a number of rounds. Creating one, either from event
 * parameters or from a saved EventContinueSave, adds its value to the player's attack, crit or
 * starting armor and shows a pooled badge with the value and the rounds left. Each EventRoundCheck
 * call counts one round down. At zero the same amount is taken off again and the badge goes back
 * to its pool. Restoring through the save constructor applies the bonus again.
 */
using UnityEngine;
using RensaNix.SyreTia.GameFramework;
using RensaNix.SyreTia.GameFramework.Base;
using RensaNix.SyreTia.GameFramework.Christina;
using RensaNix.SyreTia.Role;
using I2.Loc;
using TMPro;
using RensaNix.SyreTia.Utility;


namespace RensaNix.SyreTia.Map
{
    /// <summary>
    /// Snapshot of an EventContinue, with the event type stored as its integer value.
    /// </summary>
    public class EventContinueSave
    {
        public int round;
        public float value;
        public int type;

        public EventContinueSave() { }

        public EventContinueSave(EventContinue evt)
        {
            this.round = evt.round;
            this.value = evt.value;
            this.type = (int)evt.type;
        }
    }

    public class EventContinue
    {

        public int round;
        public float value;
        public RoleEventEnum type;
        public GameObject obj;

        ChristinaManager christinaM;
        MovingUIManager moveUIM;
        EventManager eventM;

        /// <summary>
        /// Managers must be cached before SetObj runs, because SetObj adds the saved value to the
        /// player again and builds a new badge.
        /// </summary>
        public EventContinue(EventContinueSave save)
        {
            InitManager();
            round = save.round;
            value = save.value;
            type = (RoleEventEnum)save.type;
            SetObj();
        }

        /// <summary>
        /// One param entry gives a fixed value, two or more give a random value between the first
        /// two, and an empty array leaves value at 0.
        /// </summary>
        public EventContinue(RoleEventEnum eventType, float[] param)
        {

            InitManager();
            this.type = eventType;
            this.round = ZzRandom.Range(2, 5);
            if (param.Length == 1)
            {
                this.value = param[0];
            }
            else if (param.Length > 1)
            {
                this.value = ZzRandom.Range(param[0], param[1]);
            }

            SetObj();
        }

        /// <summary>
        /// With round forced to 0, EventRoundCheck decrements it to -1, which passes its &lt;= 0
        /// test, so the effect ends in this same call.
        /// </summary>
        public void CleanEvent()
        {
            Debug.Log("#Continue# Clean");
            round = 0;
            EventRoundCheck();
        }

        private void SetObj()
        {
            
            // Attack and armor add the value truncated to int, so 3.7 adds 3. Crit first stores
            // FormatCrit's result back into value. Other types change no stat but still get a
            // badge.
            switch (type)
            {
                case RoleEventEnum.Attack:
                    christinaM.Player.GetAttribute(AttributeName.Attack).BaseValue += (int)value;
                    break;
                case RoleEventEnum.Crit:
                    value = GameManagerEntry.GetManager<EventManager>().FormatCrit(value);
                    christinaM.Player.GetAttribute(AttributeName.Crit).BaseValue += value;
                    break;
                case RoleEventEnum.ArmorContinue:
                    christinaM.Player.InitArmor += (int)value;
                    break;
            }

            if(christinaM == null){
                christinaM = GameManagerEntry.GetManager<ChristinaManager>();
            }
            if (moveUIM == null)
            {
                moveUIM = GameManagerEntry.GetManager<MovingUIManager>();
            }
            if (eventM == null)
            {
                eventM = GameManagerEntry.GetManager<EventManager>();
            }

            var parent = moveUIM.GetContinueContainer();

            obj = eventM.ContinueSprite.GetComponent<SimpleObjectPool>().GetObject(new Vector3(0, 0, 0));
            obj.transform.SetParent(parent,false);

            // Crit shows as a whole percentage, e.g. 0.15 becomes "15%".
            if(type == RoleEventEnum.Crit){
                obj.transform.Find("Bg0/Image/Value").GetComponent<TextMeshProUGUI>().text = string.Format("{0:0}%", value * 100);
            }else{
                obj.transform.Find("Bg0/Image/Value").GetComponent<TextMeshProUGUI>().text = ((int)value).ToString();
            }
            obj.transform.Find("Bg0/Image/Round").GetComponent<TextMeshProUGUI>().text = round.ToString();


            // The sign picks the positive or negative sprite set, indexed by the enum's integer
            // minus 100, so enum value 101 uses element 1. A value of exactly 0 keeps the badge's
            // current sprite.
            if(value > 0){
                obj.transform.Find("Bg0/Image").GetComponent<UnityEngine.UI.Image>().sprite = eventM.ContinueEventsSpritesPos[(int)type - 100];
            } else if (value < 0){
                obj.transform.Find("Bg0/Image").GetComponent<UnityEngine.UI.Image>().sprite = eventM.ContinueEventsSpritesNeg[(int)type - 100];
            }


        }

        public EventContinueSave Save()
        {
            return new EventContinueSave(this);
        }


        private void InitManager()
        {
            if (christinaM == null)
            {
                christinaM = GameManagerEntry.GetManager<ChristinaManager>();
            }
            if (moveUIM == null)
            {
                moveUIM = GameManagerEntry.GetManager<MovingUIManager>();
            }
            if (eventM == null)
            {
                eventM = GameManagerEntry.GetManager<EventManager>();
            }
        }

        /// <summary>
        /// Takes the stat change off the player like the expiry branch of EventRoundCheck, but
        /// leaves round and the badge as they are.
        /// </summary>
        public void CleanValueOnly()
        {
            switch (type)
            {
                case RoleEventEnum.Attack:
                    christinaM.Player.GetAttribute(AttributeName.Attack).BaseValue -= (int)value;
                    break;
                case RoleEventEnum.Crit:
                    value = GameManagerEntry.GetManager<EventManager>().FormatCrit(value);
                    christinaM.Player.GetAttribute(AttributeName.Crit).BaseValue -= value;
                    break;
                case RoleEventEnum.ArmorContinue:
                    christinaM.Player.InitArmor -= (int)value;
                    break;
            }
        }

        //每回合减1,减到0移除
        public bool EventRoundCheck()
        {
            Debug.Log("#Continue# round: " + round + "type: " + type + "value: " + value);
            // With round 2, the first call shows 1 and returns false. The second shows 0, removes
            // the stat, pools the badge and returns true.
            round--;
            obj.transform.Find("Bg0/Image/Round").GetComponent<TextMeshProUGUI>().text = round.ToString();
            if (round <= 0)
            {

                switch (type)
                {
                    case RoleEventEnum.Attack:
                        christinaM.Player.GetAttribute(AttributeName.Attack).BaseValue -= (int)value;
                        break;
                    case RoleEventEnum.Crit:
                        value = GameManagerEntry.GetManager<EventManager>().FormatCrit(value);
                        christinaM.Player.GetAttribute(AttributeName.Crit).BaseValue -= value;
                        break;
                    case RoleEventEnum.ArmorContinue:
                        christinaM.Player.InitArmor -= (int)value;
                        break;
                }
                obj.GetComponent<PooledObject>().pool.ReturnObject(obj);

                return true;
            }
            else
            {
                return false;
            }
        }

    }
}
