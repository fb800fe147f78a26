using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

/// <summary>
/// This shows instructions one at a time, in QueueID order. Each instruction's target is moved
/// under the tutorial panel while it is shown.
/// </summary>
public class GameTutorial : MonoBehaviour
{
    /// <summary>
    /// Sub Class to determine each step of the Tutorial series
    /// </summary>
    [System.Serializable]
    public class Tutorial
    {
        /// <summary>
        /// Define Queue ID for each instruction
        /// </summary>
        public int QueueID;

        /// <summary>
        /// The instruction panel itself
        /// </summary>
        public GameObject Instruction;

        /// <summary>
        /// Anything you want to highlight or make stand out focused
        /// </summary>
        public Transform TargetObject;

        /// <summary>
        /// For internal reference
        /// </summary>
        [HideInInspector] public Transform ParentCache;
    }

    #region Tutorial
    [VerticalGroup("Tutorial", PaddingTop = 5, PaddingBottom = 5)]

    [BoxGroup("Tutorial/Tutorial Settings"), SerializeField]
    private float InstructionDelay = 0;

    /// <summary>
    /// This scale is applied while an instruction is visible. A value of 0 freezes scaled time
    /// until the next queue call.
    /// </summary>
    [BoxGroup("Tutorial/Tutorial Settings"), Range(0, 1f), SerializeField]
    private float TimeScale;
    #endregion

    #region UI
    [VerticalGroup("UI", PaddingBottom = 5)]

    [FoldoutGroup("UI/UI Panels"), SerializeField]
    private GameObject TutorialPanel;
    #endregion

    #region Instructions
    [VerticalGroup("Instructions", PaddingBottom = 5)]

    [BoxGroup("Instructions/Tutorial Instructions"), ListDrawerSettings(ShowIndexLabels = false,
     DraggableItems = true, ShowPaging = true, NumberOfItemsPerPage = 10), OnValueChanged("SpecifyIndex"),
     SerializeField]
    private List<Tutorial> Instructions = new List<Tutorial>();
    #endregion

    private int count = 0;

    [HideInInspector] public Transform CacheParent;

    /// <summary>
    /// This is for internal reference that is called OnValidate() by Odin
    /// (Do not Rename, Attached to Odin Callback)
    /// </summary>
    private void SpecifyIndex()
    {
        if (Instructions.Count > 0)
        {
            for (int index = 0; index < Instructions.Count; index++)
            {
                Tutorial instruction = Instructions[index];
                // QueueIDs are 1-based so they match count after its increment. The first queue
                // call raises count from 0 to 1 and shows QueueID 1.
                instruction.QueueID = index + 1;

                Instructions[index] = instruction;
            }
        }
    }

    private void Start()
    {
        InitializeTutorial();
        // The first instruction is queued immediately and appears after InstructionDelay.
        QueueInstruction();
    }

    /// <summary>
    /// Initialize all instructions and set up the structure (Internally called)
    /// </summary>
    private void InitializeTutorial()
    {
        TutorialPanel.SetActive(false);

        // Delay before each instruction is shown
        Delay = new WaitForSeconds(InstructionDelay);

        for (int n = 0; n < Instructions.Count; n++)
        {
            // Every instruction panel needs a Button among its children, and every entry needs a
            // TargetObject, or initialization throws.
            Instructions[n].Instruction.GetComponentInChildren<Button>().onClick.AddListener(() => QueueInstruction());
            Instructions[n].Instruction.SetActive(false);

            // Cache Parent Reference for later reference !
            Instructions[n].ParentCache = Instructions[n].TargetObject.parent;
        }
    }

    /// <summary>
    /// Queue the next instruction in node order (if it has one)
    /// (Public so it can also be called from other buttons)
    /// </summary>
    public void QueueInstruction()
    {
        // Normal time is restored first. WaitForSeconds uses scaled time, so with a TimeScale of 0
        // the delay would never finish.
        Time.timeScale = 1;

        // Return highlighted targets to their original parents
        ResetParents();

        // Hide Panel for one frame so transition looks perfect
        TutorialPanel.SetActive(false);

        // If instructions queue is finished stop showing any popups
        if (count != Instructions.Count)
        {
            // Once count reaches Instructions.Count, each further call completes an objective
            // instead. With an empty list this happens as soon as Start runs.
            count++;
            StartCoroutine(ShowNextInstruction());
        }
        else if (count == Instructions.Count)
        {
            GameManager.Instance.ObjectiveComplete();
        }
    }

    // Wait applied before showing the next instruction (InstructionDelay)
    WaitForSeconds Delay;
    IEnumerator ShowNextInstruction()
    {
        // Delay is created in InitializeTutorial, so the coroutine must not start before it.
        yield return Delay;

        TutorialPanel.SetActive(true);

        // During tutorials you may want to pause time for a while this script law
        // implies you can set whatever TimeScale needs to set while playing 
        Time.timeScale = TimeScale;

        for (int i = 0; i < Instructions.Count; i++)
        {
            // Only the instruction whose QueueID equals count is shown, and all others are hidden.
            if (count == Instructions[i].QueueID)
            {
                Instructions[i].Instruction.SetActive(true);
                // ResetParents on the next queue call moves the target back.
                Instructions[i].TargetObject.SetParent(TutorialPanel.transform);
            }
            else
                Instructions[i].Instruction.SetActive(false);
        }
    }

    /// <summary>
    /// Resets all the target objects to their respective parents !
    /// </summary>
    private void ResetParents()
    {
        for (int i = 0; i < Instructions.Count; i++)
        {
            // Every target is returned to the parent cached at initialization, not only the one
            // that was shown.
            Instructions[i].TargetObject.SetParent(Instructions[i].ParentCache.transform);
        }
    }
}
