/*
 * Shows, hides and animates numeric labels and progress bars in the GUI. Show and hide set the
 * object's active state from table flags, play an FXPlayer that is looked up once and cached in
 * FxPlayer, and return pooled objects to their pool. StartTween runs a coroutine that moves a
 * value from start to end over a duration, one step per frame. Label text is formatted by
 * FormatValue, which chooses clock, plain or region-aware output.
 */
using System.Linq;
using System;using System.Text;using System.Diagnostics;using System.Collections;using System.Collections.Generic;using UnityEngine;namespace Gameplay{public abstract
class AnimatedTextBase : GUIManager{protected
 FXPlayer FxPlayer;public virtual
 void
 ShowEffect(){gameObject.SetActive
(ValueTable.GetInt(3304)!=0);if(FxPlayer
 ==null){FxPlayer
=GetComponent<FXPlayer>();}if(FxPlayer
!=null){FxPlayer.Play();}}public
 virtual void HideEffect()
{gameObject.SetActive(ValueTable.GetInt(3308)!=0);var
 poolObject =GetComponent<PoolObject>();if(poolObject !=null){
 // This runs after SetActive, so the pooled instance goes back in whatever active state the table
 // flag chose.
 poolObject.ReturnToPool();}}public 
 void EnableVisuals(){SetChildrenVisible(transform,
 ValueTable.GetInt(3312)!=0);
 // Children's visibility is set before the flag is turned on; DisableVisuals does the same steps
 // in the opposite order.
 SetFlagOn();}public void
 DisableVisuals(){SetFlagOff();
 SetChildrenVisible(transform,ValueTable.GetInt(3316)
 !=0);}protected override bool IsUnderLimit() {return
 (int)GameSettings.Instance.LockLevel<
 ValueTable.GetInt(3320);}protected
 string FormatValue(int value,string
 format){string
 result;if
 (format.Equals(
 StringTable.Get(
 5390))){result=FormatClock(value);}else
 if(format.Equals(string.Empty)){
 // An empty format uses the default ToString, which follows the current culture rather than the
 // localizer region.
 result=value.ToString();}else{
 result=value.ToString(format, 
Localizer2.Instance.Region);}return result;}protected
 string FormatValue(float value,
string format) {string
 result;if
 (format.Equals(
 StringTable.Get(
 5390))){result=FormatClock(value);}else
 if(format.Equals(string.Empty)){
 result=value.ToString();}else{
 result=value.ToString(format, 
Localizer2.Instance.Region);}return result;}protected
 string
 FormatClock(float value) {int minutes=
(int)value/ValueTable.GetInt(3324);
// Minutes come from integer division of the truncated value and seconds from its remainder; both
// are padded with the same table format and joined by a table separator.
var minutesText=minutes.ToString(StringTable.Get(2066));var
 separator =StringTable.Get(5399);var
 seconds=(int)value%ValueTable.GetInt(3328);return
 minutesText+separator+seconds.
ToString(
StringTable.Get(2066));}protected
 void StartTween(tk2dTextMesh label
,string format,float startValue,float
 endValue,float duration ,bool playEffect)
{StartCoroutine(Tween(label,format,startValue,endValue,duration,playEffect));}protected


 void StartTween(ProgressBar bar,
float startValue,float endValue,float
 duration ,bool playEffect){
 // The coroutine runs on this component, so it stops if the object is deactivated.
 StartCoroutine(Tween(bar,startValue,endValue,duration,playEffect));}
private IEnumerator Tween(tk2dTextMesh label,
string format,int startValue,int
 endValue,float duration ,bool playEffect){label.text=FormatValue(
duration>ValueTable.GetFloat(
70894)?
startValue: endValue,format);label.maxChars
=FormatValue(Mathf.
Max(
startValue,endValue),format).
Length;
label.Commit();if(duration==ValueTable.GetFloat(
70898)){yield break;}if(playEffect)
{if(FxPlayer==null){FxPlayer=GetComponent<FXPlayer>();}if
(FxPlayer!=null){FxPlayer.PlayLoop();}}
var elapsed=ValueTable.GetFloat(
70902);do
{yield return null;elapsed=Mathf.Min(elapsed+Time.deltaTime,duration);
label.text=FormatValue(startValue+(endValue-startValue)*(elapsed/duration),format);label.Commit();}while(elapsed<duration);label.text=FormatValue(
endValue,
format);label.Commit();if(playEffect)
{if(FxPlayer!=null){if(FxPlayer.IsPlaying)
{FxPlayer.Stop(ValueTable.GetFloat(
70910));}}}yield break;}private IEnumerator
 Tween(tk2dTextMesh label,
string format,float startValue,float
 endValue,float duration ,bool playEffect){label.text=FormatValue(
duration>ValueTable.GetFloat(
70934)?
startValue: endValue,format);label.maxChars
=FormatValue(Mathf.
Max(
startValue,endValue),format).
Length;
// maxChars is sized from the larger endpoint so the label can hold every value in between. The
// first Commit shows the start value, or the end value when the duration is not above the table
// threshold.
label.Commit();if(duration==ValueTable.GetFloat(
70938)){yield break;}if(playEffect)
{if(FxPlayer==null){FxPlayer=GetComponent<FXPlayer>();}if
(FxPlayer!=null){FxPlayer.PlayLoop();}}
// Elapsed is clamped to the duration each frame, so the ratio never passes 1. For example, with
// start 0, end 100, duration 2 and elapsed 0.5, the label shows 25.
var elapsed=ValueTable.GetFloat(
70942);do
{yield return null;elapsed=Mathf.Min(elapsed+Time.deltaTime,duration);
// After the loop the exact end value is written again, and an effect started above is stopped only
// if it is still playing.
label.text=FormatValue(startValue+(endValue-startValue)*(elapsed/duration),format);label.Commit();}while(elapsed<duration);label.text=FormatValue(
endValue,
format);label.Commit();if(playEffect)
{if(FxPlayer!=null){if(FxPlayer.IsPlaying)
{FxPlayer.Stop(ValueTable.GetFloat(
70950));}}}yield break;}private IEnumerator
 Tween(ProgressBar bar,float
 startValue,float endValue,float
 duration ,bool playEffect){bar.Value
=duration>ValueTable.GetFloat(
70974)?
startValue: endValue;if(duration==ValueTable.GetFloat(
70978)){yield break;}if(playEffect)
{if(FxPlayer==null){FxPlayer=GetComponent<FXPlayer>();}if
(FxPlayer!=null){FxPlayer.PlayLoop();}}
var elapsed=ValueTable.GetFloat(
70982);do
{yield return null;elapsed=Mathf.Min(elapsed+Time.deltaTime,duration);
// Uses the same interpolation as the label tween, but the bar takes the raw float with no
// formatting or character limit.
bar.Value=startValue+(endValue-startValue)*(elapsed/duration);}while(elapsed<duration);bar.Value
=endValue;if(playEffect)
{if(FxPlayer!=null){if(FxPlayer.IsPlaying)
{FxPlayer.Stop(ValueTable.GetFloat(
70990));}}}yield break;}}}
