/*
 * Logs AdMob banner and interstitial callbacks and tracks whether an interstitial is on screen.
 * Awake passes the game object and a shared static flag to AdmobAdAgent.RetainGameObject, then
 * calls AdmobAd.Instance. OnEnable subscribes each handler to the matching static AdmobAdAgent
 * event, and OnDisable removes the same set. The interstitial present and dismiss handlers set
 * Globals.mostrando_intersticial to true and false. The present handler also sets a static flag
 * that MostradaUnaVez reports.
 */
using UnityEngine;
using System;

[Serializable]
public class AdmobAdListener : MonoBehaviour {
 public bool debug;
 /// <summary>
 /// Static, so every instance shares it; it is passed by ref, so RetainGameObject can read or
 /// change it.
 /// </summary>
 private static bool _instanceFound = false;
 /// <summary>
 /// Nothing shown ever sets this back to false, so once an interstitial has been presented,
 /// MostradaUnaVez returns true for the rest of the process.
 /// </summary>
 private static bool mostrada_una_vez = false;
 public AdmobAdListener() {
  // Logging starts on, but Unity may replace this with the value serialized in the Inspector.
  debug = true;
 }
 static AdmobAdListener() {
 }

 public virtual void Awake() {
  AdmobAdAgent.RetainGameObject( ref _instanceFound, gameObject, null );
  AdmobAd.Instance();
 }

 public virtual void OnEnable() {
  // Handlers are added each time the component is enabled; because OnDisable removes the same
  // ones, toggling the component does not stack duplicate subscriptions.
  AdmobAdAgent.OnReceiveAd += this.OnReceiveAd;
  AdmobAdAgent.OnFailedToReceiveAd += this.OnFailedToReceiveAd;
  AdmobAdAgent.OnPresentScreen += this.OnPresentScreen;
  AdmobAdAgent.OnDismissScreen += this.OnDismissScreen;
  AdmobAdAgent.OnLeaveApplication += this.OnLeaveApplication;

  AdmobAdAgent.OnReceiveAdInterstitial += this.OnReceiveAdInterstitial;
  AdmobAdAgent.OnFailedToReceiveAdInterstitial += this.OnFailedToReceiveAdInterstitial;
  AdmobAdAgent.OnPresentScreenInterstitial += this.OnPresentScreenInterstitial;
  AdmobAdAgent.OnDismissScreenInterstitial += this.OnDismissScreenInterstitial;
  AdmobAdAgent.OnLeaveApplicationInterstitial += this.OnLeaveApplicationInterstitial;
  AdmobAdAgent.OnAdShown += this.OnAdShown;
  AdmobAdAgent.OnAdHidden += this.OnAdHidden;
 }

 public virtual void OnDisable() {
  // This removal must mirror OnEnable exactly; a handler left on a static event keeps this object
  // referenced after it is disabled or destroyed.
  AdmobAdAgent.OnReceiveAd -= this.OnReceiveAd;
  AdmobAdAgent.OnFailedToReceiveAd -= this.OnFailedToReceiveAd;
  AdmobAdAgent.OnPresentScreen -= this.OnPresentScreen;
  AdmobAdAgent.OnDismissScreen -= this.OnDismissScreen;
  AdmobAdAgent.OnLeaveApplication -= this.OnLeaveApplication;

  AdmobAdAgent.OnReceiveAdInterstitial -= this.OnReceiveAdInterstitial;
  AdmobAdAgent.OnFailedToReceiveAdInterstitial -= this.OnFailedToReceiveAdInterstitial;
  AdmobAdAgent.OnPresentScreenInterstitial -= this.OnPresentScreenInterstitial;
  AdmobAdAgent.OnDismissScreenInterstitial -= this.OnDismissScreenInterstitial;
  AdmobAdAgent.OnLeaveApplicationInterstitial -= this.OnLeaveApplicationInterstitial;
  AdmobAdAgent.OnAdShown -= this.OnAdShown;
  AdmobAdAgent.OnAdHidden -= this.OnAdHidden;
 }

 /// <summary>
 /// Each handler is virtual; an override that skips the base call loses the debug log, and for the
 /// interstitial present and dismiss handlers it also loses the flag updates.
 /// </summary>
 public virtual void OnReceiveAd() {
  if( debug )
    Debug.Log(this.GetType().ToString() + " - OnReceiveAd() Fired.");
 }

 public virtual void OnFailedToReceiveAd( string err ) {
  if( debug )
    Debug.Log(this.GetType().ToString() + " - OnFailedToReceiveAd() Fired. Error: " + err);
 }

 public virtual void OnPresentScreen() {
  if( debug )
    Debug.Log(this.GetType().ToString() + " - OnPresentScreen() Fired.");
 }

 public virtual void OnDismissScreen() {
  if( debug )
    Debug.Log(this.GetType().ToString() + " - OnDismissScreen() Fired.");
 }

 public virtual void OnLeaveApplication() {
  if(debug)
    Debug.Log(this.GetType().ToString() + " - OnLeaveApplication() Fired.");
 }

 // Interstitial
 public virtual void OnReceiveAdInterstitial() {
  if( debug )
    Debug.Log(this.GetType().ToString() + " - OnReceiveAdInterstitial() Fired.");
 }

 public virtual void OnFailedToReceiveAdInterstitial( string err ) {
  if(debug)
    Debug.Log(this.GetType().ToString() + " - OnFailedToReceiveAdInterstitial() Fired. Error: " + err);
 }

 public virtual void OnPresentScreenInterstitial() {
  if(debug)
    Debug.Log(this.GetType().ToString() + " - OnPresentScreenInterstitial() Fired.");
  // Other code can read this to know an interstitial covers the screen; only
  // OnDismissScreenInterstitial sets it back to false.
  Globals.mostrando_intersticial = true;
  mostrada_una_vez = true;
 }

 public virtual void OnDismissScreenInterstitial() {
  if(debug)
    Debug.Log(this.GetType().ToString() + " - OnDismissScreenInterstitial() Fired.");
  Globals.mostrando_intersticial = false;
 }

 public virtual void OnLeaveApplicationInterstitial() {
  if(debug)
    Debug.Log(this.GetType().ToString() + " - OnLeaveApplicationInterstitial() Fired.");
 }

 public virtual void OnAdShown() {
  if(debug)
    Debug.Log(this.GetType().ToString() + " - OnAdShown() Fired.");
 }

 public virtual void OnAdHidden() {
  if(debug)
    Debug.Log(this.GetType().ToString() + " - OnAdHidden() Fired.");
 }

 public static bool MostradaUnaVez(){
  return mostrada_una_vez;
 }

}
