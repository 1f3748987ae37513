/*
 * Counts down about three seconds in this object's "Label", showing whole seconds left, then hides
 * itself, resumes the SystemManager and re-enables touch. Each frame checks the deadline before
 * updating the label.
 */
#undef BB_DEBUG
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PelbeLor;
using PelbeLor.Library.Unity;

public class PauseTimer : MonoBehaviour{
  private IEnumerator PauseCoroutine(){
    var delayTime = System.DateTime.UtcNow.AddSeconds(3-0.0001f);
    var beforeSecond = 0;
    
    while(true){
      if(delayTime < System.DateTime.UtcNow){
        this.gameObject.SetActive(false);
        TMonoSingleton<SystemManager>.Instance.Resume();
        TMonoSingleton<TouchManager>.Instance.isTouchEnabled = true;
        break;
      }

      // Seconds truncates, so adding one rounds up: 2.4 s left shows 3.
      var currentSecond = (delayTime - System.DateTime.UtcNow).Seconds + 1;
      if(beforeSecond != currentSecond){
        var label = this.transform.Find("Label").gameObject;
        label.GetComponent<UILabel>().text = currentSecond.ToString();
      }

      yield return null;
    }
  }

  public void StartTimer(){
    StartCoroutine(PauseCoroutine());
  }
}
