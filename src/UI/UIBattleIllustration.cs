/*
 * Steps through a tutorial sequence in which the Illustration transform is step 0 and each direct
 * child follows in order. Every step's button advances to the next step, and the last step's
 * button hides the object and invokes CloseAction. Showing resets the step counter, and each
 * advance activates only the transform at the current index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace RensaNix.SyreTia.UI
{
    public class UIBattleIllustration : MonoBehaviour
    {
        public Action CloseAction;

        public Transform Illustration;

        [NonSerialized]
        public List<Transform> LearnSteps;
        private int _step;

        void Awake()
        {
            LearnSteps = new List<Transform>(transform.childCount);

            // Illustration goes first, so child i sits at index i + 1.
            LearnSteps.Add(Illustration);

            for (int i = 0; i < transform.childCount; i++)
            {
                LearnSteps.Add(transform.GetChild(i));
            }

            // Each step except the last needs a Button in its hierarchy; the last step's button
            // ends the sequence instead.
            for (int i = 0; i < LearnSteps.Count - 1; i++)
            {
                var button = LearnSteps[i].GetComponentInChildren<Button>();
                button.onClick.AddListener(MoveNextStep);
            }

            var lastButton = LearnSteps.Last().GetComponentInChildren<Button>();
            lastButton.onClick.AddListener(EndLearnTips);

            // Starts hidden, so Show must be called to begin.
            Hide();
        }

        public void Show()
        {
            _step = -1;
            gameObject.SetActive(true);
            MoveNextStep();
        }

        public void Show(int start)
        {
            // MoveNextStep increments first, so Show(0) displays index 1, the first child after
            // Illustration.
            _step = start;
            gameObject.SetActive(true);
            MoveNextStep();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public bool IsVisible()
        {
            return gameObject.activeSelf;
        }

        private void MoveNextStep()
        {
            // Ignores clicks while hidden.
            if (!IsVisible())
            {
                return;
            }

            // move step
            _step++;
            for (int i = 0; i < LearnSteps.Count; i++)
            {
                // An index past the last step deactivates every step.
                LearnSteps[i].gameObject.SetActive(i == _step);
            }
        }
        private void EndLearnTips()
        {
            Hide();
            if (CloseAction == null)
            {
                return;
            }
            CloseAction();
        }


    }
}
