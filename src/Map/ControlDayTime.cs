/*
 * Drives a day and night screen look by tweening brightness, contrast, gamma and color lookup
 * values on post-processing components of the same GameObject. A DayTime holds one preset: its
 * values, an index, and a time range that is one quarter of GameDef.Get.OneDay. ControlDayTime
 * builds four presets and a battle preset in Start, and keeps nowTime as a copy of preset 0.
 * DoLerp on a DayTime tweens toward another preset, pushing every step through
 * SetDayTimeComponentSingle, and on completion chains itself into the next range. Camera methods
 * play light and dark animations and switch named camera objects; DisableCamera must run before
 * EnableCamera.
 */
using Colorful;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;
using RensaNix.SyreTia.GameFramework.Base;

//时间控制类
namespace RensaNix.SyreTia.Map
{
    /// <summary>
    /// 时间覆盖类
    /// </summary>
    public class DayTime
    {
        public BrightnessContrastGammaTmp bright;   // 灰度等级
        public DynamicLookupTmp lookup;    // 颜色混合等级

        public float passes;   // 高斯模糊
        public float startTime;    // 起始时间点
        public float endTime;  // 结束时间点
        public int index;  // 用于判定

        /// <summary>
        /// The sequence now driving this instance; DoLerp kills it while it is still playing before
        /// starting another, so two sequences don't write the same fields at once.
        /// </summary>
        private Sequence mySequence = null;

        /// <summary>
        /// bright and lookup start with their classes' defaults, such as Gamma 1 and pure colors.
        /// </summary>
        public DayTime()
        {
            bright = new BrightnessContrastGammaTmp();
            lookup = new DynamicLookupTmp();
            this.passes = 0;
        }

        /// <summary>
        /// 依据index设置这个时间区间的起止时间
        /// </summary>
        /// <param name="indexTmp"></param>
        public void SetCurrentRange(int indexTmp)
        {
            // The ranges use integer division: with OneDay 2400, index 0 gives 600..1200, 1 gives
            // 1200..1800, 2 gives 1800..2399 and 3 gives 0..600. With OneDay 10, index 2 starts at
            // 10/4*3 = 6, not 7. Any other index leaves startTime and endTime as they were.
            this.index = indexTmp;
            int time = GameDef.Get.OneDay;
            if (index == 0)
            {
                this.startTime = time / 4;
                this.endTime = time / 2;
            }
            if (index == 1)     //傍晚100%
            {
                this.startTime = time / 2;
                this.endTime = time / 4 * 3;
            }
            if (index == 2)           // 晚上   18:00 - 00:00 渐变
            {
                this.startTime = time / 4 * 3;
                this.endTime = time - 1;
            }
            if (index == 3)      //第二天凌晨   0:00 - 6:00
            {
                this.startTime = 0;
                this.endTime = time / 4;
            }
        }

        /// <summary>
        /// Tweens this instance toward nextDayTime for the game time from fromTime to toTime;
        /// indexTmp is the range index toTime lies in. If indexTmp equals this.index, the tween
        /// covers only part of the way; otherwise it goes fully to nextDayTime and then goes on
        /// into the target range.
        /// </summary>
        public void DoLerp(DayTime nextDayTime, float fromTime, float toTime, ControlDayTime set, int indexTmp)
        {
            // True when toTime lies in another range, so this range must first be run to its end.
            bool isGoToStart = (this.index == indexTmp ? false : true);
            // Fraction of the remaining way from fromTime to the range end covered at toTime. For
            // example, with range end 120, fromTime 60 and toTime 90, Percent is 0.5. When heading
            // to the range end it is always 1.
            float Percent = (!isGoToStart ? (toTime - fromTime) / (this.endTime - fromTime) : 1f);
            // The game-time span the tween stands for: with range end 120 and fromTime 60, it is
            // 30 for toTime 90 in the same range, or 60 when crossing into the next range.
            float TotalTime = (!isGoToStart ? toTime : this.endTime) - fromTime;

            // Each game-time unit takes 0.3 seconds of tween, so a span of 30 plays for 9 seconds.
            float myTime = 0.3f * TotalTime;
            // A zero span snaps fully to the target in 0.1 seconds. Forcing Percent to 1 also
            // replaces the 0/0 result that the earlier division gives when fromTime equals both
            // toTime and endTime.
            if (myTime == 0)
            {
                Percent = 1;
                myTime = 0.1f;
            }

            // End values are fixed before tweening, lerped from this instance's current values,
            // not the preset's, so a tween cut short still ends on the blend. Mathf.Lerp and
            // Color.Lerp clamp Percent to 0..1. Black is not tweened.
            float brightNessA = Mathf.Lerp(this.bright.Brightness, nextDayTime.bright.Brightness, Percent);
            float brightNessB = Mathf.Lerp(this.bright.Contrast, nextDayTime.bright.Contrast, Percent);
            Vector3 brightNessC = Vector3.Lerp(this.bright.ContrastCoeff, nextDayTime.bright.ContrastCoeff, Percent);
            float brightNessD = Mathf.Lerp(this.bright.Gamma, nextDayTime.bright.Gamma, Percent);

            Color Red = Color.Lerp(this.lookup.Red, nextDayTime.lookup.Red, Percent);
            Color Yellow = Color.Lerp(this.lookup.Yellow, nextDayTime.lookup.Yellow, Percent);
            Color Green = Color.Lerp(this.lookup.Green, nextDayTime.lookup.Green, Percent);
            Color Cyan = Color.Lerp(this.lookup.Cyan, nextDayTime.lookup.Cyan, Percent);
            Color Blue = Color.Lerp(this.lookup.Blue, nextDayTime.lookup.Blue, Percent);
            Color Magenta = Color.Lerp(this.lookup.Magenta, nextDayTime.lookup.Magenta, Percent);
            Color White = Color.Lerp(this.lookup.White, nextDayTime.lookup.White, Percent);

            if (mySequence != null && mySequence.IsPlaying())
            {
                mySequence.Kill();
            }
            // Append then Join makes all eleven tweens run side by side for myTime with linear
            // easing; each setter writes its field here and then pushes that field to its
            // component.
            mySequence = DOTween.Sequence();
            mySequence.Append(DOTween.To(() => this.bright.Brightness, x => { this.bright.Brightness = x; set.SetDayTimeComponentSingle(this, "Brightness"); }, brightNessA, myTime).SetEase(Ease.Linear));
            mySequence.Join(DOTween.To(() => this.bright.Contrast, x => { this.bright.Contrast = x; set.SetDayTimeComponentSingle(this, "Contrast"); }, brightNessB, myTime).SetEase(Ease.Linear));
            mySequence.Join(DOTween.To(() => this.bright.ContrastCoeff, x => { this.bright.ContrastCoeff = x; set.SetDayTimeComponentSingle(this, "ContrastCoeff"); }, brightNessC, myTime).SetEase(Ease.Linear));
            mySequence.Join(DOTween.To(() => this.bright.Gamma, x => { this.bright.Gamma = x; set.SetDayTimeComponentSingle(this, "Gamma"); }, brightNessD, myTime).SetEase(Ease.Linear));
            mySequence.Join(DOTween.To(() => this.lookup.Red, x => { this.lookup.Red = x; set.SetDayTimeComponentSingle(this, "Red"); }, Red, myTime).SetEase(Ease.Linear));
            mySequence.Join(DOTween.To(() => this.lookup.Yellow, x => { this.lookup.Yellow = x; set.SetDayTimeComponentSingle(this, "Yellow"); }, Yellow, myTime).SetEase(Ease.Linear));
            mySequence.Join(DOTween.To(() => this.lookup.Green, x => { this.lookup.Green = x; set.SetDayTimeComponentSingle(this, "Green"); }, Green, myTime).SetEase(Ease.Linear));
            mySequence.Join(DOTween.To(() => this.lookup.Cyan, x => { this.lookup.Cyan = x; set.SetDayTimeComponentSingle(this, "Cyan"); }, Cyan, myTime).SetEase(Ease.Linear));
            mySequence.Join(DOTween.To(() => this.lookup.Blue, x => { this.lookup.Blue = x; set.SetDayTimeComponentSingle(this, "Blue"); }, Blue, myTime).SetEase(Ease.Linear));
            mySequence.Join(DOTween.To(() => this.lookup.Magenta, x => { this.lookup.Magenta = x; set.SetDayTimeComponentSingle(this, "Magenta"); }, Magenta, myTime).SetEase(Ease.Linear));
            mySequence.Join(DOTween.To(() => this.lookup.White, x => { this.lookup.White = x; set.SetDayTimeComponentSingle(this, "White"); }, White, myTime).SetEase(Ease.Linear));

            mySequence.OnComplete(
                () =>
                {
                    // Writes the whole state to the components, including passes, which the tweens
                    // don't touch.
                    set.SetDayTimeComponent(this);
                    if (isGoToStart)
                    {
                        // The next leg starts at the old range end. Range 2 ends at OneDay - 1, so
                        // that case wraps to 0, where range 3 starts.
                        float newFromTime = this.endTime;
                        if (newFromTime >= GameDef.Get.OneDay - 1)
                        {
                            newFromTime = 0;
                        }
                        // This instance now takes the target range and index, so the recursive
                        // call sees matching indexes and lerps only part of the way. Its
                        // destination is a copy of the preset after the target. Example with
                        // OneDay 2400: from range 0 to toTime 1500, the first leg tweens fully to
                        // 1200; then Percent = (1500-1200)/(1800-1200) = 0.5 toward preset 2. No
                        // second leg runs when toTime is the boundary itself.
                        this.SetCurrentRange(indexTmp);
                        if ((toTime - newFromTime) != 0)
                        {
                            this.DoLerp(set.DayTimeInst[(indexTmp + 1) % 4].Copy(), newFromTime, toTime, set, indexTmp);
                        }
                    }
                }
                );
        }

        /// <summary>
        /// Copies each field into a new instance, so tweening the copy leaves the source preset as
        /// it was; mySequence is not copied, so the copy starts with no tween.
        /// </summary>
        public DayTime Copy()
        {
            DayTime time = new DayTime();
            time.bright.Brightness = this.bright.Brightness;
            time.bright.Contrast = this.bright.Contrast;
            time.bright.ContrastCoeff = this.bright.ContrastCoeff;
            time.bright.Gamma = this.bright.Gamma;
            time.lookup.White = this.lookup.White;
            time.lookup.Black = this.lookup.Black;
            time.lookup.Red = this.lookup.Red;
            time.lookup.Green = this.lookup.Green;
            time.lookup.Blue = this.lookup.Blue;
            time.lookup.Yellow = this.lookup.Yellow;
            time.lookup.Magenta = this.lookup.Magenta;
            time.lookup.White = this.lookup.White;
            time.lookup.Cyan = this.lookup.Cyan;
            time.startTime = this.startTime;
            time.endTime = this.endTime;
            time.index = this.index;
            time.passes = this.passes;

            return time;
        }
    }

    /// <summary>
    /// 时间控制
    /// </summary>
    public class ControlDayTime : GameManagerComponent
    {
        [SerializeField]
        public DayTime nowTime;    // 运行中当前状态
        [SerializeField]
        public List<DayTime> DayTimeInst = new List<DayTime>();   // 效果实例
        public DayTime battleDayTime;   //战斗中的状态

        private MovingCamera cameraM;
        /// <summary>
        /// Set by DisableCamera and read by EnableCamera, so EnableCamera needs a DisableCamera
        /// call before it.
        /// </summary>
        private Transform _tmpParent;

        protected override void Awake()
        {
            base.Awake();
        }

        /// <summary>
        /// Presets are added in index order, so DayTimeInst[i].index equals i, which DoLerp's
        /// (indexTmp + 1) % 4 lookup needs. Their ranges use the same formulas as SetCurrentRange.
        /// </summary>
        void Start()
        {
            cameraM = GameDef.Get.Camera;
            int oneDayTime = GameDef.Get.OneDay;
            DayTimeInst.Add(new DayTime()
            {
                index = 0,
                bright = new BrightnessContrastGammaTmp() { Brightness = 25, Contrast = 15, ContrastCoeff = new Vector3(0.488f, 0.635f, 0.591f), Gamma = 1.1f },
                lookup = new DynamicLookupTmp() { Red = new Color(0.66274509803921568627450980392157f, 0.043137254901960784313725490196078f, 0.043137254901960784313725490196078f), Yellow = new Color(1f, 0.80784313725490196078431372549020f, 0f), Green = new Color(0.18431372549019607843137254901961f, 0.69411764705882352941176470588235f, 1f), Cyan = new Color(0f, 1f, 1f), Blue = new Color(0.047058823529411764705882352941176f, 0.047058823529411764705882352941176f, 0.64705882352941176470588235294118f), Magenta = new Color(1f, 0f, 1f), White = new Color(0.7254901960784313725490196078f, 0.7254901960784313725490196078f, 0.7254901960784313725490196078f) },
                startTime = oneDayTime / 4,
                endTime = oneDayTime / 2
            });

            DayTimeInst.Add(new DayTime()
            {
                index = 1,
                bright = new BrightnessContrastGammaTmp() { Brightness = 45f, Contrast = 15, ContrastCoeff = new Vector3(0.35f, 0.65f, 0.5f), Gamma = 1.2f },
                lookup = new DynamicLookupTmp() { Red = new Color(1f, 0f, 0f), Yellow = new Color(1f, 1f, 0f), Green = new Color(0f, 1f, 0f), Cyan = new Color(0f, 1f, 1f), Blue = new Color(0f, 0, 1f), Magenta = new Color(1f, 0, 1f), White = new Color(1f, 1f, 1f) },
                startTime = oneDayTime / 2,
                endTime = oneDayTime / 4 * 3
            });

            DayTimeInst.Add(new DayTime()
            {
                index = 2,
                bright = new BrightnessContrastGammaTmp() { Brightness = 28, Contrast = 15, ContrastCoeff = new Vector3(0.517f, 0.562f, 0.488f), Gamma = 1.1f },
                lookup = new DynamicLookupTmp() { Red = new Color(1f, 0f, 0f), Yellow = new Color(1f, 0.80784313725490196078431372549020f, 0f), Green = new Color(0.83529411764705882352941176470588f, 1f, 0.25882352941176470588235294117647f), Cyan = new Color(0f, 1f, 1f), Blue = new Color(0.047058823529411764705882352941176f, 0.047058823529411764705882352941176f, 0.64705882352941176470588235294118f), Magenta = new Color(1f, 0f, 1f), White = new Color(1f, 0.87058823529411764705882352941176f, 0.78431372549019607843137254901961f) },
                startTime = oneDayTime / 4 * 3,
                endTime = oneDayTime - 1
            });

            DayTimeInst.Add(new DayTime()
            {
                index = 3,
                bright = new BrightnessContrastGammaTmp() { Brightness = 10, Contrast = 15, ContrastCoeff = new Vector3(0.56f, 0.65f, 0.72f), Gamma = 0.9f },
                lookup = new DynamicLookupTmp() { Red = new Color(0.5568627450980392156862745098039f, 0.10196078431372549019607843137255f, 0.10196078431372549019607843137255f), Yellow = new Color(1f, 1f, 0f), Green = new Color(0.18431372549019607843137254901961f, 0.72156862745098039215686274509804f, 0.90196078431372549019607843137255f), Cyan = new Color(0f, 1f, 1f), Blue = new Color(0f, 0f, 1f), Magenta = new Color(1f, 0f, 1f), White = new Color(0.7254901960784313725490196078f, 0.7254901960784313725490196078f, 0.7254901960784313725490196078f) },
                startTime = 0,
                endTime = oneDayTime / 4
            });

            // Index -1 matches no case in SetCurrentRange. Its lookup keeps the default colors,
            // and passes of 10 reaches the blur only through SetDayTimeComponent.
            battleDayTime = new DayTime()//战斗的时候的灯光设置
            {
                index = -1,
                bright = new BrightnessContrastGammaTmp() { Brightness = -50f, Contrast = 0, ContrastCoeff = new Vector3(0.5f, 0.5f, 0.5f), Gamma = 1f },
                passes = 10
            };  //战斗中的数值

            // nowTime is a copy, so tweening it never changes DayTimeInst[0].
            nowTime = DayTimeInst[0].Copy();
            nowTime.SetCurrentRange(0);
        }

        //通过时间判断给哪个参数赋值
        private int GetIndexFromTime(int time)
        {
            // Result stays 0 for a time outside 0..OneDay-1, such as a negative time. With OneDay
            // 2400: 1799 gives 1, 1800 gives 2, 2399 gives 2 and 100 gives 3.
            int result = 0;
            int oneDayTime = GameDef.Get.OneDay;
            if (time >= oneDayTime / 4 && time < oneDayTime / 2)
            {
                result = 0;
            }
            else if (time >= (oneDayTime / 2) && time < oneDayTime / 4 * 3)
            {
                result = 1;
            }
            else if (time >= oneDayTime / 4 * 3 && time < oneDayTime)// 18:00 - 00:00       
            {
                result = 2;
            }
            else if (time >= 0 && time < oneDayTime / 4)// 0:00 - 6:00       
            {
                result = 3;
            }
            return result;
        }

        public void ResetDayTime(int time)
        {
            // Uses the time one unit earlier, and 0 wraps to OneDay - 1, so a time exactly on a
            // boundary picks the range that ends there: 1200 with OneDay 2400 becomes 1199 and
            // index 0, and 0 becomes 2399 and index 2. Only nowTime's range and index change, not
            // what is shown.
            nowTime.SetCurrentRange(GetIndexFromTime(time == 0 ? GameDef.Get.OneDay - 1 : time - 1));
        }

        public void EnterOther()
        {
            // Plays "lightdark" from its start on layer 0 of the animator on Camera.main, and
            // stops camera movement.
            Camera.main.transform.GetComponent<Animator>().Play("lightdark", 0, 0);
            cameraM.DisableMove();
        }

        public void LeaveOther()
        {
            // Plays "darklight" and turns movement back on only when the animator is still in
            // "lightdark"; otherwise nothing happens.
            if (Camera.main.transform.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("lightdark"))
            {
                Camera.main.transform.GetComponent<Animator>().Play("darklight", 0, 0);
                cameraM.EnableMove();
            }
        }

        public void EnterBattle()
        {
            // Same animation as EnterOther, but camera movement is left as it is.
            Camera.main.transform.GetComponent<Animator>().Play("lightdark", 0, 0);
        }

        public void DisableCamera()
        {
            // Turns off four named children of the main camera's parent and the MovingCamera
            // object. The parent is kept in _tmpParent so EnableCamera can find them without
            // Camera.main.
            _tmpParent = Camera.main.transform.parent;
            _tmpParent.Find("UI_3d_Camera").gameObject.SetActive(false);
            _tmpParent.Find("CM vcam1").gameObject.SetActive(false);
            _tmpParent.Find("Main Camera").gameObject.SetActive(false);
            _tmpParent.Find("UI_3d_fix_Camera").gameObject.SetActive(false);
            cameraM.gameObject.SetActive(false);
        }

        public void EnableCamera()
        {
            _tmpParent.Find("UI_3d_Camera").gameObject.SetActive(true);
            _tmpParent.Find("CM vcam1").gameObject.SetActive(true);
            _tmpParent.Find("Main Camera").gameObject.SetActive(true);
            _tmpParent.Find("UI_3d_fix_Camera").gameObject.SetActive(true);
            cameraM.gameObject.SetActive(true);
        }

        public void LeaveBattle()
        {
            if (Camera.main.transform.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("lightdark"))
            {
                Camera.main.transform.GetComponent<Animator>().Play("darklight", 0, 0);
            }
        }

        public void SetDayTime(float time, float saveTime)
        {
        }

        public void SetDayTimeComponentSingle(DayTime tmpDay, string name)
        {
            // Names outside this set are ignored. "passes" turns the float into an int by
            // truncation, so 10.7 becomes 10. Each case looks the component up again on this
            // GameObject.
            switch (name)
            {
                case "Brightness":
                    this.GetComponent<BrightnessContrastGamma>().Brightness = tmpDay.bright.Brightness; break;
                case "Contrast":
                    this.GetComponent<BrightnessContrastGamma>().Contrast = tmpDay.bright.Contrast; break;
                case "ContrastCoeff":
                    this.GetComponent<BrightnessContrastGamma>().ContrastCoeff = tmpDay.bright.ContrastCoeff; break;
                case "Gamma":
                    this.GetComponent<BrightnessContrastGamma>().Gamma = tmpDay.bright.Gamma; break;
                case "Red":
                    this.GetComponent<DynamicLookup>().Red = tmpDay.lookup.Red; break;
                case "Yellow":
                    this.GetComponent<DynamicLookup>().Yellow = tmpDay.lookup.Yellow; break;
                case "Green":
                    this.GetComponent<DynamicLookup>().Green = tmpDay.lookup.Green; break;
                case "Cyan":
                    this.GetComponent<DynamicLookup>().Cyan = tmpDay.lookup.Cyan; break;
                case "Blue":
                    this.GetComponent<DynamicLookup>().Blue = tmpDay.lookup.Blue; break;
                case "Magenta":
                    this.GetComponent<DynamicLookup>().Magenta = tmpDay.lookup.Magenta; break;
                case "White":
                    this.GetComponent<DynamicLookup>().White = tmpDay.lookup.White; break;
                case "passes":
                    this.GetComponent<GaussianBlur>().Passes = (int)tmpDay.passes; break;
                default: break;
            }
        }

        /// <summary>
        /// 利用tmpDay重设时间效果
        /// </summary>
        /// <param name="tmpDay"></param>
        public void SetDayTimeComponent(DayTime tmpDay)
        {
            // Writes every tweened value plus passes; lookup.Black is not written.
            this.GetComponent<BrightnessContrastGamma>().Brightness = tmpDay.bright.Brightness;
            this.GetComponent<BrightnessContrastGamma>().Contrast = tmpDay.bright.Contrast;
            this.GetComponent<BrightnessContrastGamma>().ContrastCoeff = tmpDay.bright.ContrastCoeff;
            this.GetComponent<BrightnessContrastGamma>().Gamma = tmpDay.bright.Gamma;
            this.GetComponent<DynamicLookup>().Red = tmpDay.lookup.Red;
            this.GetComponent<DynamicLookup>().Yellow = tmpDay.lookup.Yellow;
            this.GetComponent<DynamicLookup>().Green = tmpDay.lookup.Green;
            this.GetComponent<DynamicLookup>().Cyan = tmpDay.lookup.Cyan;
            this.GetComponent<DynamicLookup>().Blue = tmpDay.lookup.Blue;
            this.GetComponent<DynamicLookup>().Magenta = tmpDay.lookup.Magenta;
            this.GetComponent<DynamicLookup>().White = tmpDay.lookup.White;
            this.GetComponent<GaussianBlur>().Passes = (int)tmpDay.passes;
        }
    }

    /// <summary>
    /// 明亮对比度旧版
    /// </summary>
    public class BrightnessContrastGammaTmp
    {
        /// <summary>
        /// Range and Tooltip only shape the Inspector; values set in code are not clamped, as with
        /// the battle preset's Brightness of -50.
        /// </summary>
        [Range(-100f, 100f), Tooltip("Moving the slider to the right increases tonal values and expands highlights, to the left decreases values and expands shadows.")]
        public float Brightness;
        [Range(-100f, 100f), Tooltip("Expands or shrinks the overall range of tonal values.")]
        public float Contrast;
        public Vector3 ContrastCoeff = new Vector3(0.5f, 0.5f, 0.5f);
        [Tooltip("Simple power function."), Range(.1f, 9.9f)]
        public float Gamma = 1f;
    }

    /// <summary>
    /// Holds eight lookup colors, each defaulting to its pure named color. ColorUsage(false) hides
    /// alpha in the Inspector; DoLerp tweens all but Black.
    /// </summary>
    [SerializeField]
    public class DynamicLookupTmp
    {
        [ColorUsage(false)]
        public Color White = new Color(1f, 1f, 1f);

        [ColorUsage(false)]
        public Color Black = new Color(0f, 0f, 0f);

        [ColorUsage(false)]
        public Color Red = new Color(1f, 0f, 0f);

        [ColorUsage(false)]
        public Color Green = new Color(0f, 1f, 0f);

        [ColorUsage(false)]
        public Color Blue = new Color(0f, 0f, 1f);

        [ColorUsage(false)]
        public Color Yellow = new Color(1f, 1f, 0f);

        [ColorUsage(false)]
        public Color Magenta = new Color(1f, 0f, 1f);

        [ColorUsage(false)]
        public Color Cyan = new Color(0f, 1f, 1f);
    }
}
