/*
 * Holds the mask the player wears and the list of masks collected. Changing the mask refreshes the
 * movement animation and plays the mask sound.
 */
using System.Collections.Generic;
using UnityEngine;

public class MaskComponent : MonoBehaviour
{
    private MaskType currentMaskType;
    public MaskType CurrentMaskType => currentMaskType;
    /// <summary>
    /// Duplicates are kept: collecting the same type twice adds it twice.
    /// </summary>
    public List<MaskType> masksFound = new List<MaskType>();

    private PlayerMovement _playerMovement;
    [SerializeField] private AudioPlaying _audioPlaying;

    private void Start()
    {
        _playerMovement = GetComponent<PlayerMovement>();
    }

    public void SetMask(MaskType newMaskType)
    {
        currentMaskType = newMaskType;
        // PlayerMovement and AudioPlaying must be set by now, since both are called with no null
        // check.
        _playerMovement.SetIdleAnimationIfNeeded();
        _audioPlaying.PlayMaskSound();
        Debug.Log($"Mask set to: {newMaskType}");
    }

    public void CollectMask(MaskType newMaskType)
    {
        masksFound.Add(newMaskType);
        SetMask(newMaskType);
    }
}
