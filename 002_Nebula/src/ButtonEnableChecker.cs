/*
 * Each frame, sets the sibling Button's interactable flag from the predicate given to SetChecker,
 * and keeps the button interactable while no predicate is set. The flag is written only when it
 * differs from the wanted value, so an unchanged state causes no reassignment.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

[RequireComponent(typeof(Button))]
public class ButtonEnableChecker : MonoBehaviour
{
    private Button mButton;
    private Func<bool> mEnableChecker;

    private void Start()
    {
        mButton = GetComponent<Button>();
    }

    private void Update()
    {
        if(mEnableChecker == null) 
        {
            if(!mButton.interactable)
            {
                mButton.interactable = true;
            }
            return;
        }

        if(mEnableChecker()) 
        {
            if(!mButton.interactable)
            {
                mButton.interactable = true;
            }            
        }
        else 
        {
            if(mButton.interactable)
            {
                mButton.interactable = false;
            }
        }
    }

    public void SetChecker(Func<bool> checker)
    {
        mEnableChecker = checker;
    }
}
