/*
 * Runs a two-page help panel inside the menu. Each frame it fades the two pages toward the
 * selected page, and it works out which button was pressed from Escape/Home or from
 * O_Cursor.globalClickedObject. It also plays frame-sequence textures on the animated children of
 * page 2. Start builds the materials, buttons and text, and spawns those children. U_M_Help is a
 * static reset that snaps straight to page 1. The members share static state: mHelpLevel (1 or 2),
 * the page alphas with their targets, and the page materials.
 */
using UnityEngine;

public class O_M_Help :MonoBehaviour {
public const string bCloseName = "bClose";
public const string bLeftName = "bLeft";
public const string bRightName = "bRight";

private string menuChildName = "M_Help/";
private GameObject sparkle;

public static GameObject mainMenu;
public static GameObject bClose;
public static GameObject bLeft;
public static GameObject bRight;
public static GameObject page1;
public static GameObject page2;

public BoxCollider bCloseBC;
public BoxCollider bLeftBC;
public BoxCollider bRightBC;

public string clickedName;   
/// <summary>
/// ShowHidePages runs before input is read, so a page switch made by this frame's click starts
/// fading on the next Update.
/// </summary>
private void Update (){
ShowHidePages();
UMenu.ButtonLight(bClose,1);
UMenu.ButtonLight(bLeft,0);
UMenu.ButtonLight(bRight,0);
closed=false;
// When O_Menu.menuLevel is 95, Home closes the panel as well as Escape; at any other level only
// Escape closes it.
switch(O_Menu.menuLevel){
case 95 :
if(Input.GetKeyDown(KeyCode.Escape)||Input.GetKeyDown(KeyCode.Home)) closed=true;
break;
default:
if(Input.GetKeyDown(KeyCode.Escape)) closed=true;
break;
}
// A keyboard close wins over a click; with neither, clickedName is empty and O_Clicked matches no
// case.
if(closed) clickedName=bCloseName;
else if(O_Cursor.globalClickedObject) clickedName=O_Cursor.globalClickedObject.name;
else clickedName=string.Empty;
O_Clicked(clickedName);
RotateBonus(page2,1);    
}
/// <summary>
/// Every handled button nulls O_Cursor.globalClickedObject, so the next Update does not read the
/// same click again.
/// </summary>
private void O_Clicked(string name){    
switch(name){
case bCloseName: 
// At level 95 the panel is sent "Up" with no target menu and argument 100; otherwise it goes
// "Down" to O_Menu.M_Extras with argument 16.
switch(O_Menu.menuLevel){
case 95 :
UMenu.MenuOb(O_Menu.M_Help,null,"Up",100);
break;
default:
UMenu.MenuOb(O_Menu.M_Help,O_Menu.M_Extras,"Down",16);
break;
}
O_Cursor.globalClickedObject=null;
break;
case bRightName: 
Set_mHelpLevel(1);
O_Cursor.globalClickedObject=null;
break;
case bLeftName: 
Set_mHelpLevel(-1);
O_Cursor.globalClickedObject=null;
break;

}

}
/// <summary>
/// Sets a white tint whose alpha is the given value; page 2 also tints mat.spellsHelp, which the
/// bop planes use as their sharedMaterial, so those planes fade with page 2.
/// </summary>
public static void AlphingPage1(float alpha){
fontHelpPage1.color=new Color(1,1,1,alpha);
texHelpPage1.color=new Color(1,1,1,alpha);
}
public static void AlphingPage2(float alpha){
fontHelpPage2.color=new Color(1,1,1,alpha);
texHelpPage2.color=new Color(1,1,1,alpha);
mat.spellsHelp.color=new Color(1,1,1,alpha);
}
/// <summary>
/// These counters advance together at most once per 0.04 s and wrap: cadr covers 0..31, cadr1
/// 0..15, cadr2 0..7, cadr3 0..3 and cadr4 0..7.
/// </summary>
private float cadrTime;
public int cadr;
public int cadr1;
public int cadr2;
public int cadr3;
public int cadr4;
public int cadrOffset;
private void RotateBonus(GameObject obj, float rot){
GameObject g=null;
string childName;
// Children scale with the page 2 fade, e.g. alphaPage2 0.5 gives 0.52*0.5 = 0.26.
float factorSize = 0.52f*alphaPage2;
foreach (Transform trans in obj.transform) {
g = trans.gameObject;
childName=g.name;

// The timer check sits inside the loop, but cadrTime is reset on the first child, so the counters
// step at most once per call whatever the number of children.
if(Time.time-cadrTime>0.04f){
cadrTime=Time.time;
cadr++;
if(cadr>31) cadr=0;
cadr1++;
if(cadr1>15) cadr1=0;
cadr2++;
if(cadr2>7) cadr2=0;
cadr3++;
if(cadr3>3) cadr3=0;
cadr4++;
if(cadr4>7) cadr4=0;

}

switch(childName){
case "bon1":
// Each bon child takes 32 consecutive frames starting at offset+1, e.g. bon3 with cadr 5 shows
// frame 5+1+96 = 102.
cadrOffset=32;
Utilites.SetTextureCadr(g,cadr+1+cadrOffset,true);
break;
case "bon2":
cadrOffset=64;
Utilites.SetTextureCadr(g,cadr+1+cadrOffset,true);
break;
case "bon3":
cadrOffset=96;
Utilites.SetTextureCadr(g,cadr+1+cadrOffset,true);
break;
case "bon5":
cadrOffset=128;
Utilites.SetTextureCadr(g,cadr+1+cadrOffset,true);
break;
case "bon6":
cadrOffset=160;
Utilites.SetTextureCadr(g,cadr+1+cadrOffset,true);
break;
case "bon7":
cadrOffset=192;
Utilites.SetTextureCadr(g,cadr+1+cadrOffset,true);
break;
case "bon8":
cadrOffset=224;
Utilites.SetTextureCadr(g,cadr+1+cadrOffset,true);
break;

case "bop1":
// bop frames: bop1 runs 9..24, bop2 25..32, bop3 5..8 and bop4 33..40.
Utilites.SetTextureCadr(g,cadr1+8+1,true);
break;
case "bop2":
Utilites.SetTextureCadr(g,cadr2+24+1,true);
break;
case "bop3":
Utilites.SetTextureCadr(g,cadr3+4+1,true);
break;
case "bop4":
Utilites.SetTextureCadr(g,cadr4+32+1,true);
break;
}
// Every child of page2 needs a name of at least three characters, or Substring throws
// ArgumentOutOfRangeException.
switch(g.name.Substring(0,3)){
case "bon":
case "bop":
g.transform.localScale=new Vector3(factorSize,factorSize,factorSize);
break;
}
}

}
public static float alphaPage1;
public static float alphaPage1d;
public static float alphaPage2;
public static float alphaPage2d;
/// <summary>
/// A static reset with no fade: mHelpLevel is forced to 1, and the alphas and their targets are set
/// straight to 1.01 for page 1 and -0.01 for page 2.
/// </summary>
public static void U_M_Help() {
mHelpLevel=1;
switch(mHelpLevel){
case 1:
alphaPage1d=1.01f;
alphaPage2d=-0.01f;
alphaPage1=1.01f;
alphaPage2=-0.01f;
break;
case 2:
alphaPage1=-0.01f;
alphaPage2=1.01f;
alphaPage1d=-0.01f;
alphaPage2d=1.01f;
break;
}

fontHelpPage1.color=new Color(1,1,1,alphaPage1);
texHelpPage1.color=new Color(1,1,1,alphaPage1);
fontHelpPage2.color=new Color(1,1,1,alphaPage2);
texHelpPage2.color=new Color(1,1,1,alphaPage2);
mat.spellsHelp.color=new Color(1,1,1,alphaPage2);
// While O_Menu.findMenuObClonesVar is set, a page with non-negative alpha keeps its current active
// state and the tint set just above.
if(alphaPage1<0) {
AlphingPage1(0);
page1.SetActiveRecursively(false);
}else if(!O_Menu.findMenuObClonesVar) {
AlphingPage1(1);
page1.SetActiveRecursively(true);
}

if(alphaPage2<0) {
AlphingPage2(0);
page2.SetActiveRecursively(false);
}else if(!O_Menu.findMenuObClonesVar) {
AlphingPage2(1);
page2.SetActiveRecursively(true);
}

float factorSize = 0;
GameObject g=null;
string childName;
foreach (Transform trans in page2.transform) {
g = trans.gameObject;
childName=g.name;
// The bon/bop children start at scale 0 and grow back as RotateBonus scales them by alphaPage2.
childName=g.name.Substring(0,3);
switch(childName) {
case "bon":
case "bop":
g.transform.localScale=new Vector3(factorSize,factorSize,factorSize);
break;
}
}

}
/// <summary>
/// The selected page eases toward 1.01 and the other toward -0.01, both at speed 2.6.
/// </summary>
private void ShowHidePages(){
float startAlpha=1.01f;
float speed=2.6f;
alphaPage1d=-0.01f;
alphaPage2d=-0.01f;
switch(mHelpLevel) {
case 1:
alphaPage1d=startAlpha;
break;
case 2:
alphaPage2d=startAlpha;
break;
}
alphaPage1=Utilites.CurveValue3(alphaPage1,alphaPage1d,speed);
alphaPage2=Utilites.CurveValue3(alphaPage2,alphaPage2d,speed);
change=false;
// An alpha is applied only while it lies strictly inside (-0.01, 1.01); when both are outside,
// change stays false and neither page's active state is touched.
if(alphaPage1>-0.01f && alphaPage1<1.01f) { AlphingPage1(alphaPage1);change=true;}
if(alphaPage2>-0.01f && alphaPage2<1.01f) { AlphingPage2(alphaPage2);change=true;}

if(change){
// A page below 0.1 alpha is deactivated, so a fading page is switched off just before it reaches
// full transparency.
if(alphaPage1<0.1f) page1.SetActiveRecursively(false);
else page1.SetActiveRecursively(true);

if(alphaPage2<0.1f) page2.SetActiveRecursively(false);
else  page2.SetActiveRecursively(true);
}

}
public static int mHelpLevel=0;
/// <summary>
/// Wraps between the two pages: 2+1 = 3 becomes 1, and 1-1 = 0 becomes 2.
/// </summary>
private void Set_mHelpLevel(int i){
mHelpLevel=mHelpLevel+i;
if(mHelpLevel<1) mHelpLevel=2;
if(mHelpLevel>2) mHelpLevel=1;
}


public static Material texHelpPage1;
public static Material texHelpPage2;
public static Material fontHelpPage1;
public static Material fontHelpPage2;
public static bool closed;
public static bool change;

private void AllTextPage1(){
// Page 1 fills children text0..text8 from textHelp0..textHelp8; page 2 fills text0..text13 from
// textHelpSpells0..13, each with its own page font material.
for(int i=0;i<=8;i++){
Utilites.SetText("text"+i,page1,"textHelp"+i,fontHelpPage1);
}
}
private void AllTextPage2(){
for(int i=0;i<=13;i++){
Utilites.SetText("text"+i,page2,"textHelpSpells"+i,fontHelpPage2);
}


}
private void AllText(){
Utilites.SetText(bCloseName,gameObject,"buttonClose",null);
}
/// <summary>
/// Start fixes the order of setup: the font materials must exist before AllTextPage1/2 pass them,
/// and page2 must be found before children are spawned into it.
/// </summary>
private void Start () {
transform.localPosition=new Vector3(0f,0f,0f);
Utilites.SetAnimDiam(gameObject);
mHelpLevel=1;
alphaPage1d=0.8f;
alphaPage1=0.8f;
alphaPage2d=0f;
alphaPage2=0f;
// Each page gets its own material on the shared font texture, so the two pages can fade
// independently.
fontHelpPage1=new Material (Shader.Find("Transparent/Diffuse"));
fontHelpPage2=new Material (Shader.Find("Transparent/Diffuse"));
fontHelpPage1.mainTexture = mat.fontTexture;
fontHelpPage2.mainTexture = mat.fontTexture;
texHelpPage1 = Resources.Load("Menu/Texture/texHelpPage1", typeof(Material)) as Material;
texHelpPage2 = Resources.Load("Menu/Texture/texHelpPage2", typeof(Material)) as Material;
bClose=UMenu.SetButton(gameObject,string.Empty,bCloseName);
// Only the left and right buttons are looked up under the "M_Help/" prefix; the prefix is then
// cleared, so the pages are found as direct children.
bLeft=UMenu.SetButton(gameObject,menuChildName,bLeftName);
bRight=UMenu.SetButton(gameObject,menuChildName,bRightName);
menuChildName=string.Empty;
page1=gameObject.transform.Find(menuChildName+"page1").gameObject;
page2=gameObject.transform.Find(menuChildName+"page2").gameObject;
AllText();
AllTextPage1();
AllTextPage2();
// Spawns tips 1–3 and 5–12 into page2, each at scale 0 until RotateBonus sizes it.
C_HelpObjectBonus(1,page2);
C_HelpObjectBonus(2,page2);
C_HelpObjectBonus(3,page2);
C_HelpObjectBonus(5,page2);
C_HelpObjectBonus(6,page2);
C_HelpObjectBonus(7,page2);
C_HelpObjectBonus(8,page2);
C_HelpObjectBonus(9,page2);
C_HelpObjectBonus(10,page2);
C_HelpObjectBonus(11,page2);
C_HelpObjectBonus(12,page2);
AlphingPage1(1);
AlphingPage2(0);

}

/// <summary>
/// Tips 1–8 come from O_Level.C_FieldObject with code 100+tip and are named "bon"+tip. Tips 9–12
/// are clones of res.plane using mat.spellsHelp, named bop1..bop4. A tip outside 1..12 leaves g
/// null, and the lines after the switch throw.
/// </summary>
private void C_HelpObjectBonus(int tip, GameObject parent){
float factorSize=0;
string childName="bon";
GameObject g=null;
switch(tip) {
case 1:
g=O_Level.C_FieldObject(0,0,3,101);
g.transform.localPosition=new Vector3(-2.566f,-0.802f,0);
childName="bon"+tip;
break;
case 2:
g=O_Level.C_FieldObject(0,0,3,102);
g.transform.localPosition=new Vector3(-1.446f,1.468f,0);
childName="bon"+tip;
break;
case 3:
g=O_Level.C_FieldObject(0,0,3,103);
g.transform.localPosition=new Vector3(-1.446f,0.12f,0);
childName="bon"+tip;
break;
case 4:
g=O_Level.C_FieldObject(0,0,3,104);
g.transform.localPosition=new Vector3(-2.87f,1.32f,0);
childName="bon"+tip;
break;
case 5:
g=O_Level.C_FieldObject(0,0,3,105);
g.transform.localPosition=new Vector3(-2.521f,1.03f,0);
childName="bon"+tip;
break;
case 6:
g=O_Level.C_FieldObject(0,0,3,106);
g.transform.localPosition=new Vector3(-3.609f,0.1471f,0);
childName="bon"+tip;
break;
case 7:
g=O_Level.C_FieldObject(0,0,3,107);
g.transform.localPosition=new Vector3(-3.62f,1.495f,0);
childName="bon"+tip;
break;
case 8:
g=O_Level.C_FieldObject(0,0,3,108);
g.transform.localPosition=new Vector3(1.891621f,-0.862f,0);
childName="bon"+tip;
break;
case 9:
g=(GameObject)Instantiate(res.plane);
g.renderer.sharedMaterial=mat.spellsHelp;
g.transform.localPosition=new Vector3(2.652f,1.35f,0);
childName="bop1";
break;
case 10:
g=(GameObject)Instantiate(res.plane);
g.renderer.sharedMaterial=mat.spellsHelp;
g.transform.localPosition=new Vector3(1.219f,1.359f,0);
childName="bop2";
break;
case 11:
g=(GameObject)Instantiate(res.plane);
g.renderer.sharedMaterial=mat.spellsHelp;
g.transform.localPosition=new Vector3(2.682f,0.6812f,0);
childName="bop3";
break;
case 12:
g=(GameObject)Instantiate(res.plane);
g.renderer.sharedMaterial=mat.spellsHelp;
g.transform.localPosition=new Vector3(1.148f,0.6723f,0);
childName="bop4";
break;
}
g.transform.parent=parent.transform;
g.name=childName;
g.transform.localScale=new Vector3(factorSize,factorSize,factorSize);
}
/// <summary>
/// Tips 1–4 and 9–12 use Create.PlaneHelp on mat.mirrors; tips 5–8 clone entries of
/// O_Gameplay.stockFieldPlane. Scale is 1, 0.6, 0.7 or 1.4 depending on the tip, and every object
/// ends up named "name".
/// </summary>
private void C_HelpObject(int tip, GameObject parent){
float factorSize=1f;
GameObject g=null;
switch(tip) {
case 1:
g=Create.PlaneHelp(mat.mirrors,7);
g.transform.localPosition=new Vector3(3.66f,0.66f,0);
factorSize=1;
break;
case 2:
g=Create.PlaneHelp(mat.mirrors,8);
g.transform.localPosition=new Vector3(2.37f,0.66f,0);
factorSize=1;
break;
case 3:
g=Create.PlaneHelp(mat.mirrors,9);
g.transform.localPosition=new Vector3(1.1f,0.66f,0);
factorSize=1;
break;
case 4:
g=Create.PlaneHelp(mat.mirrors,10);
g.transform.localPosition=new Vector3(-0.351f,0.66f,0);
factorSize=1;
break;
case 5:
g=(GameObject)Instantiate(O_Gameplay.stockFieldPlane[249]);
g.transform.localPosition=new Vector3(1.03f,-0.26f,0);
factorSize=0.6f;
g.name="page6";
break;
case 6:
g=(GameObject)Instantiate(O_Gameplay.stockFieldPlane[250]);
g.transform.localPosition=new Vector3(-1.32f,-0.26f,0);
factorSize=0.6f;
break;
case 7:
g=(GameObject)Instantiate(O_Gameplay.stockFieldPlane[201]);
g.transform.localPosition=new Vector3(3.49f,-0.26f,0);
factorSize=0.6f;
break;
case 8:
g=(GameObject)Instantiate(O_Gameplay.stockFieldPlane[253]);
g.transform.localPosition=new Vector3(-3.25f,-0.26f,0);
factorSize=0.7f;
break;
case 9:
g=Create.PlaneHelp(mat.mirrors,25);
g.transform.localPosition=new Vector3(3.22f,1.59f,0);
factorSize=1.4f;
break;
case 10:
g=Create.PlaneHelp(mat.mirrors,26);
g.transform.localPosition=new Vector3(1.1f,1.59f,0);
factorSize=1.4f;
break;
case 11:
g=Create.PlaneHelp(mat.mirrors,27);
g.transform.localPosition=new Vector3(-1.1f,1.59f,0);
factorSize=1.4f;
break;
case 12:
g=Create.PlaneHelp(mat.mirrors,28);
g.transform.localPosition=new Vector3(-3.22f,1.59f,0);
factorSize=1.4f;
break;
}
g.transform.parent=parent.transform;
g.name="name";
g.transform.localScale=new Vector3(factorSize,factorSize,factorSize);
}
}
