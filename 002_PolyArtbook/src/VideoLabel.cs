/*
 * Shows watched videos over total, so count 2 of 3 reads 1/3. It hides when none remain and sets
 * Locked.
 */
using UnityEngine;

public class VideoLabel : MonoBehaviour {
  [SerializeField]
  private TextLabel _label;

  public bool Locked { get; private set; }

  public void SetCounter(int count, int total) {
    gameObject.SetActive(count > 0);
    _label.gameObject.SetActive(total > 1);
    if (total > 1) {
      _label.Text = string.Format("{0}/{1}", total - count, total);
    }
    Locked = count > 0;
  }
}
