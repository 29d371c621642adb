/*
 * A user-interface view that fills every CgameUIView hook with a no-op, except for the floating
 * score popup. displayScore creates a "+N" clip from the gameUI SWF on the stage at a given
 * position and subscribes it to ENTER_FRAME. _onScore then takes the same clip off the stage once
 * its timeline passes frame 30. The private coroutines each yield once and finish, so starting any
 * of them has no lasting effect.
 */
using pumpkin.physics;
using UnityEngine;
using System.Collections;
using pumpkin.display;
using pumpkin.events;
using pumpkin.geom;
using pumpkin.tween;
using pumpkin.swf;
using pumpkin.text;
using LitJson;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Callers that hold a CgameUIView reference can use this class wherever a real view is expected,
/// since all hooks are overridden and safe to call in any order.
/// </summary>
public class CblankUI : CgameUIView {
	public CblankUI(){

	}
	public override void initGameUI (){}
	public override void pInfo_mouse(bool res){
	}
	public override void introVisible( bool res ){
	}
	public override void makePressTxt (){
	}
	public override void gameEnter(CEvent e){
	}
	public override void clearMyBG (){}
	public override void nextPlay(CEvent e){}
	public override void makeBlank ( int _id ){
	}
	public override void removeIntro (){
	}
	public override void dspballCnt(int num){}
	public override void tutoPage(int num){}
	public override void tutoVisible(bool res){}
	public override void tutoVisible2(bool res){}
	public override void goTuto(int num){}
	public override void removeTutoTxt(){}
	
	public override void loadTouch(){
	}
	public override void setTouchVisible(bool res){}
	public override void removeTouch(){
	}
	public override void loadFinger(bool res){
	}
	public override void lineVisible(bool _res ){}
	public override void loadLine( float _y ){
	}
	public override void removeLine(){
	}
	public override void fireFinger(){
	}
	public override void playFinger(bool res, float deg, int kind){
	}
	public override void playFinger2(bool res, int type, Vector3 bPos ){
	}
	public override void removeFinger(){
	}
	public override void setItemBT(int num){
	}
	public override void initUI_4(){
	}
	public override void initUI_3(){
	}
	public override void initUI_2(){
	}
	public override void initUI(){
	}
	public override void dspKKK(int num, bool res){
	}
	/// <summary>
	/// Finishes after one frame without touching the display.
	/// </summary>
	IEnumerator removeKani(float wTime){ yield return null;}
	
	public override void setLeague(){
	}
	public override void setSlugger( bool res){
	}
	public override void setWarning( bool res ){

	}
	public override void dspTeamName( string eName, string myName, int eID, int mID ){
	
	}
	public override void gotoAndStop(int num){}
	public override void comonUI(int num){}
	public override void dspTeamLogo(int a, int b){}
	public override void displayOutTxt(int a){}
	public override void displayTeamScore(int a, int b){}
	public override void displayMPH(float a){}
	public override void displayGold(int a){}
	public override void displayPoint(int a){}
	public override void dspStamina(){}
	public override void dspExp(int num, int _bae){}
	public override void displayRemain(int a){}
	public override void dspHalf(int num){}
	public override void displayBallCnt(){}
	public override void displayOut(int a){}
	public override void boardLight(int inning, int half){}
	public override void refreshData( int[,] rArr, int inning, int half ){}
	public override void chkNameAndRemove(string _name){}
	public override void makeMissionOK(string _txt, string _gold, int mNum){}
	public override void _onMission( CEvent e ){}
	
	public override void makeAttack(){}
	public override void stopScoreAni(int num){
	}
	public override void makeScoreBoard( int[,] rArr, int inning, int half, string eName, string myName ){

	}
	public override void sboardVisible(bool res){}
	
	public override void scoreAni(int inning, int half){
	}
	public override void removeAni(){
	}
	public override void changeBoardScore(int inning, int num){

	}
	public override void removeSboard(){
	}
	public override void displayGoldBox(){
	}

	public override void progressVisible( bool res ){
	}
	public override void displayProgress( int[] level, int[] winArr, int cnt , int[] winLost ){
	}
	public override void displayClear( bool res ){
	}
	public override void displayInning( int num ){
	}
	public override void displayArrow( bool res ){
	}
	public override void displayScore( int num, Vector2 pos ){
		// Zero or negative scores create no popup, so a visible popup always reads +1 or more.
		if( num <= 0 ) return;
		MovieClip nScore = new MovieClip("horiSWF/gameUI.swf:nScore");
		// Both axes use the same factor so the clip keeps its proportions; biY is not declared in
		// this class and comes from CgameUIView.
		nScore.scaleY = nScore.scaleX = biY * 2f;
		// The clip must be added to the same stage object that _onScore later removes it from.
		stage.addChild(nScore);
		nScore.x = pos.x;
		nScore.y = pos.y;
		
		// This listener is the only place the popup gets removed; without it the clip would stay
		// on stage.
		nScore.addEventListener(CEvent.ENTER_FRAME, _onScore);
		// The text sits two levels down: the popup holds a child clip named mc, which holds the
		// text field named txt.
		MovieClip tMC = nScore.getChildByName<MovieClip>("mc");
		
		nScore.visible = true;
		TextField tTxt = tMC.getChildByName<TextField>("txt");
		// Example: num 25 displays "+25".
		tTxt.text = "+"+num.ToString();
	}
	
	public override void _onScore(CEvent e){
		// Several popups can be alive at once; e.target tells which one is ticking.
		MovieClip target = e.target as MovieClip;
		int eFrame = target.currentFrame;
		// The popup shows through frame 30 and is removed on the first tick that reports frame 31
		// or later.
		if( eFrame > 30){
			stage.removeChild(target);
		}
	
	}
	public override void clearScore(){
	}
	public override void displayBase(){}

	public override void displayNextInn(){
		
	}
	
	private void _onResult( CEvent e ){
		
	}
	
	/// <summary>
	/// Yields one frame and ends; the clip and time arguments are not used.
	/// </summary>
	IEnumerator removeMC(MovieClip tMC, float sTime){
		yield return null;
	}
	
	public override void onlyItemVisible(bool res){
	}
	public override void setVisible( bool res ){
	}
	
	public override void clearBTArr(){
	}
	public override void backBtPress(){
	}
	
	public override void btPress(MovieClip tMC, int id){
	}
	void makeGold(int num){
	}
	
	/// <summary>
	/// Yields one frame and ends without creating gold.
	/// </summary>
	IEnumerator co_makeGold( float wTime ){
		yield return null;
	}
	public override void _onGoldAni( CEvent e ){
	}
	IEnumerator waitAndStart(float wTime){
		yield return null;
	}
	
	public override void dspCombo(int num){
	}
	
	public override void dspGoldBox( int num ){
	}
	
	public override void dspCash( int num ){
	}
	
	void myResClick(int id){
	}
	IEnumerator waitAndRemove( float wTime ){
		yield return null;
	}
	

	public override void makeMatch(int lev, int rank, int[] ateam, int[] bteam, int[] adivi, int[] bdivi, int[] world ){
		
	}
	public override void itemVisible(bool res){
	}
	public override void setFireRect( int num ){
	}
	public override void clear (){}
}
