/*
 * Shows either the English or the Chinese child object, picked from the main object's current
 * language at start; the public methods switch it directly.
 */
using UnityEngine;

public class Each_Language : MonoBehaviour
{
  public main _main;
  public GameObject _goEnglish;
  public GameObject _goChinese;

  void Awake()
  {
    _main = FindObjectOfType<main>();
  }

  void Start()
  {
    if (_main == null)
    {
      return;
    }

    // Any other language value leaves both children as they were set in the scene.
    if (_main._eCurLanguage == ELanguage.ENGLISH)
    {
      Language_EN();
    }
    else if (_main._eCurLanguage == ELanguage.CHINESE)
    {
      Language_CN();
    }
  }

  public void Language_EN()
  {
    if (_goEnglish != null)
    {
      _goEnglish.SetActive(true);
    }
    if (_goChinese != null)
    {
      _goChinese.SetActive(false);
    }
  }

  public void Language_CN()
  {
    if (_goEnglish != null)
    {
      _goEnglish.SetActive(false);
    }
    if (_goChinese != null)
    {
      _goChinese.SetActive(true);
    }
  }
}
