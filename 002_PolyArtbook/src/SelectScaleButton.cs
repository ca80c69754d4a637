/*
 * A scale button with a selected state, shown by its selection mark when it has one.
 */
using UnityEngine;

public class SelectScaleButton : ScaleButton
{
    [SerializeField]
    private GameObject _selectedMark;

    private bool _selected;

    public bool Selected
    {
        get { return _selected; }
        set
        {
            _selected = value;
            if (_selectedMark != null) _selectedMark.SetActive(value);
        }
    }
}
