using System;
using UnityEngine;
using PhoneServices;

// The game's bridge to the phone's services (ads, billing, score server, sharing, store).
// It sits in the preloader scene, is kept across scenes and is found with FindObjectOfType.
// Each call is handed on to the service; the answers come back to the game by SendMessage:
// billing to the object carrying the settings component, the score server to the records screen.
[Serializable]
public class ImportCs : MonoBehaviour {

	private void Awake() {
		// Kept across scene loads, so every scene reaches the services through this one object.
		DontDestroyOnLoad(gameObject);
	}

	// The score server's answers arrive on a later frame, as the phone's callbacks do.
	private void Update() {
		// Pending score-server answers are handed out here, so they arrive at least one frame
		// after the call.
		ScoreServer.deliver();
	}

	// ads
	public virtual void initModuleAVKO() {
		Ads.initModuleAVKO();
	}

	public virtual void setPositionModuleAVKO(int x, int y) {
		Ads.setPositionModuleAVKO(x, y);
	}

	public virtual void doNotDisplayModuleAVKO() {
		Ads.doNotDisplayModuleAVKO();
	}

	public virtual void finish() {
		Ads.finish();
	}

	// store and sharing
	public virtual void openMarket() {
		Store.openMarket();
	}

	public virtual void openFacebook() {
		Sharing.openFacebook();
	}

	public virtual void openTwitter() {
		Sharing.openTwitter();
	}

	public virtual void openMail() {
		Sharing.openMail();
	}

	// billing
	public virtual void initInap() {
		// Billing answers go to this name. It is null when no settings component is found.
		Billing.initInap(settingsName());
	}

	public virtual void getInap(int pack) {
		Billing.getInap(pack);
	}

	public virtual void initInapAds() {
		Billing.initInapAds(settingsName());
	}

	public virtual void disconectBilling() {
		Billing.disconectBilling();
	}

	// score server
	public virtual void initScoreLoopCore() {
		ScoreServer.initScoreLoopCore();
	}

	public virtual void submitScore(int score, int mode) {
		ScoreServer.submitScore(score, mode);
	}

	public virtual bool checkTOSStatus() {
		return ScoreServer.checkTOSStatus();
	}

	public virtual void showTOS() {
		// records() is null when no scene_records is found, so the answer then has no object to go
		// to.
		ScoreServer.showTOS(records());
	}

	public virtual void getScore() {
		ScoreServer.getScore(records());
	}

	public virtual void setMode(int mode) {
		ScoreServer.setMode(mode, records());
	}

	public virtual void TopRange() {
		ScoreServer.TopRange(records());
	}

	public virtual void getRanking(int mode) {
		ScoreServer.getRanking(mode, records());
	}

	public virtual void NextRange() {
		ScoreServer.NextRange(records());
	}

	public virtual void PrevRange() {
		ScoreServer.PrevRange(records());
	}

	public virtual void exitScore() {
		ScoreServer.exitScore();
	}

	// The name of the object carrying the settings component: billing answers to it.
	private string settingsName() {
		settings s = FindObjectOfType(typeof(settings)) as settings;
		// FindObjectOfType returns the first one found. Only one settings object is expected.
		return s == null ? null : s.gameObject.name;
	}

	// The records screen's object: the score server answers to it.
	private GameObject records() {
		// The records screen is hidden when not shown, so this lookup depends on that screen being
		// found at call time.
		scene_records r = FindObjectOfType(typeof(scene_records)) as scene_records;
		return r == null ? null : r.gameObject;
	}
}
