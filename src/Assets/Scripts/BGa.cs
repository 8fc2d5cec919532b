/*
 * Animates one instantiated background whose tip (1 to 8) is set by BG before Start runs. Start
 * finds the child "BG0<tip>" and takes the shared materials of its sky and base children.
 * Depending on tip, it collects numbered frame objects into obj and obj2, picks the animation and
 * sky-scroll speeds, and starts the idle animation. Each Update scrolls the sky texture and runs
 * the tip's effect in FX. Most effects cycle a numbered frame set so that only one of its
 * renderers is visible. Tip 8 instead flashes pairs of lightning objects and dims the sky. The
 * effects keep their timers and counters in varr, where each slot's meaning depends on tip.
 */
using UnityEngine;

public class BGa : MonoBehaviour{
        
        public int tip;
        
        private GameObject body;
        private GameObject sky;
        private GameObject anyObj;
        public Transform anyObjTr;
        
        private float skyOffsetX;
        private float skyTime;

        /// <summary>
        /// Frame objects are stored from index 1, and index 0 is never filled. obj holds flow or
        /// lightning frames, and obj2 holds water frames.
        /// </summary>
        private GameObject[] obj = new GameObject[20];
        private GameObject[] obj2 = new GameObject[20];
        /// <summary>
        /// Per-effect state. Water uses slot 4 for the last step time and slot 3 for the frame.
        /// Flow uses slot 1 for the time and slot 2 for the frame. Lightning uses slots 1 to 5,
        /// described in O_Lightings.
        /// </summary>
        private float[] varr = new float[20];
        
        public Texture texBase;
        public Texture texSky;
        public Texture texPers;
        
        private Material matBase;
        private Material matSky;
        private Material matBaseF;
        private Material matBaseW;
        
        private float bgColor;
        private float skySpeed;
        
        public bool enabledd;
        
        private float timeFirework;
        private float timeFirework2;
        
        private float speedBuyNow;
        private float speedBuyNowD;
        
        private int levelBeh2;
        private float speedAnim;
        
        private float timeLevelBeh2;
        private float alpha1LevelBeh2;
        private float alpha2LevelBeh2;
        private float alpha3LevelBeh2;
        private float alpha4LevelBeh2;
        private float alpha5LevelBeh2;
        
    
        void Update(){
            O_SkyTexture();
            FX();
        }
    
        private void FX(){
            // These are sharedMaterial references, so each colour set here changes every renderer
            // that uses the same material asset, not just this instance.
            matBase.SetColor ("_Color", new Color (1.0f, 1.0f, 1.0f, 1.0f));
            // The tips listed here must match Start's switch, because matBaseW and matBaseF are
            // assigned only for those tips. Tips 2 and 7 get only the sky colour reset.
            switch(tip){
                case 1:
                        O_WaterFlow01();
                        matBaseW.SetColor ("_Color", new Color (1.0f, 1.0f, 1.0f, 1.0f));
                        matSky.SetColor ("_Color", new Color (1.0f, 1.0f, 1.0f, 1.0f));  
                        O_StopAnim(); 
                    break;
                case 3:
                        O_WaterFlow03();
                        matBaseW.SetColor ("_Color", new Color (1.0f, 1.0f, 1.0f, 1.0f));
                        matBaseF.SetColor ("_Color", new Color (1.0f, 1.0f, 1.0f, 1.0f));
                        matSky.SetColor ("_Color", new Color (1.0f, 1.0f, 1.0f, 1.0f));
                        
                    break;
                case 4:
                        O_WaterFlow04();
                        matBaseW.SetColor ("_Color", new Color (1.0f, 1.0f, 1.0f, 1.0f));
                        matBaseF.SetColor ("_Color", new Color (1.0f, 1.0f, 1.0f, 1.0f));
                        matSky.SetColor ("_Color", new Color (1.0f, 1.0f, 1.0f, 1.0f));
                        O_StopAnim();
                    break;
                case 5:
                        O_WaterFlow05();
                        matBaseW.SetColor ("_Color", new Color (1.0f, 1.0f, 1.0f, 1.0f));
                        matSky.SetColor ("_Color", new Color (1.0f, 1.0f, 1.0f, 1.0f));  
                    break;
                case 6:
                        O_WaterFlow06();
                        matBaseW.SetColor ("_Color", new Color (1.0f, 1.0f, 1.0f, 1.0f));
                        matSky.SetColor ("_Color", new Color (1.0f, 1.0f, 1.0f, 1.0f));
                    break;
                case 8:
                        // Lightning sets the sky colour itself and must not be overwritten here.
                        // Otherwise the dimmed phase would never show.
                        O_Lightings();
                        
                    break;
                default:
                        matSky.SetColor ("_Color", new Color (1.0f, 1.0f, 1.0f, 1.0f));
                    break;
            }
        }
        
        private void O_StopAnim(){
            float speed = 0;
            if(BG.stopAnim == 1) speed = 0.0f;
            else speed = speedAnim;
            // This runs every frame, so setting stopAnim back from 1 restores speedAnim on the
            // next Update.
            body.animation["idle"].speed = speed;
        }
        
        private void O_WaterFlow01(){
            // The frame advances at most once per call, about every 0.08 s. varr[3] starts at 0,
            // so the first step that happens after 0.08 s of game time shows frame 1. It then
            // counts 1..8 and wraps from 8 to 1.
            if((Time.time-varr[4])>0.08f){
                varr[4] = Time.time;
                varr[3]++;
                if(varr[3]>8) varr[3] = 1;
            }
            for(int i=1; i<=8; i++){
                        // The frame counter is a float holding whole numbers, so the comparison
                        // with i is exact.
                        if(i == varr[3]) obj2[i].renderer.enabled = true;
                        else obj2[i].renderer.enabled = false;
            }
        }
        
        private void O_WaterFlow03(){
            // Flow frames step every 0.04 s, independently of the water frames below, which step
            // every 0.08 s.
            if((Time.time-varr[1])>0.04f){
                varr[1] = Time.time;
                varr[2]++;
                if(varr[2]>8) varr[2] = 1;
            }
            for(int i=1; i<=8; i++){
                        if(i == varr[2]) obj[i].renderer.enabled = true;
                        else obj[i].renderer.enabled = false;
            }
            if((Time.time-varr[4])>0.08f){
                varr[4] = Time.time;
                varr[3]++;
                if(varr[3]>8) varr[3] = 1;
            }
            for(int i=1; i<=8; i++){
                        if(i == varr[3]) obj2[i].renderer.enabled = true;
                        else obj2[i].renderer.enabled = false;
            }
        }
        
        private void O_WaterFlow04(){
            if((Time.time-varr[1])>0.04f){
                varr[1] = Time.time;
                varr[2]++;
                if(varr[2]>8) varr[2] = 1;
            }
            for(int i=1; i<=8; i++){
                        if(i == varr[2]) obj[i].renderer.enabled = true;
                        else obj[i].renderer.enabled = false;
            }
            if((Time.time-varr[4])>0.08f){
                varr[4] = Time.time;
                varr[3]++;
                // Tip 4 has 11 water frames, matching the 11 objects SetWaterFlow04 collects.
                if(varr[3]>11) varr[3] = 1;
            }
            for(int i=1; i<=11; i++){
                        if(i == varr[3]) obj2[i].renderer.enabled = true;
                        else obj2[i].renderer.enabled = false;
            }
        }
        private void O_WaterFlow05(){
            if((Time.time-varr[4])>0.08f){
                varr[4] = Time.time;
                varr[3]++;
                // Tip 5 has 10 water frames, matching SetWaterFlow05.
                if(varr[3]>10) varr[3] = 1;
            }
            for(int i=1; i<=10; i++){
                        if(i == varr[3]) obj2[i].renderer.enabled = true;
                        else obj2[i].renderer.enabled = false;
            }
        }
        
        
        private void O_WaterFlow06(){
            if((Time.time-varr[4])>0.08f){
                varr[4] = Time.time;
                varr[3]++;
                if(varr[3]>8) varr[3] = 1;
            }
            for(int i=1; i<=8; i++){
                        if(i == varr[3]) obj2[i].renderer.enabled = true;
                        else obj2[i].renderer.enabled = false;
            }
        }
        
        
        private void O_Lightings(){
            float a = 0.88f;

            // A new strike begins when the wait in varr[2] has passed. SetLightnings sets the
            // first wait to 4, so the first strike comes once Time.time exceeds 4. After that,
            // each wait is a random 1 to 2 s.
            if((Time.time-varr[1])>varr[2]){
                varr[1] = Time.time;
                varr[2] = Random.Range(1.0f, 2.0f);
                // The integer Random.Range excludes its maximum, so this gives 1, 3, 5 or 7. Each
                // strike uses a pair of neighbouring objects: 5 flashes Lighting05 and then
                // Lighting06, and the pair never goes past 8.
                varr[3] = 2*Random.Range(1,5)-1;
                // varr[4] is the strike phase and varr[5] the time of the last phase step.
                varr[4] = 1;
                switch(Random.Range(1,3)){
                    case 1:
                        break;
                    case 2:
                        break;
                }
            }

            
                // Phases advance every 0.05 s. Phase 1 shows the first object, 2 hides it, 3 shows
                // the second object, and 4 dims the sky to 0.88 and hides all eight. Phases 1 to 3
                // keep the sky white.
                if((Time.time-varr[5])>0.05f){
                    varr[5] = Time.time;
                    switch((int)varr[4]){
                            case 1:
                                    obj[(int)varr[3]].renderer.enabled = true;
                                    varr[4] = 2;   
                                    matSky.SetColor ("_Color", new Color (1.0f, 1.0f, 1.0f, 1.0f));
                                break;
                            case 2:
                                    obj[(int)varr[3]].renderer.enabled = false;
                                    varr[4] = 3;  
                                    matSky.SetColor ("_Color", new Color (1.0f, 1.0f, 1.0f, 1.0f));
                                break;
                            case 3:
                                    obj[(int)varr[3]+1].renderer.enabled = true;
                                    varr[4] = 4;  
                                    matSky.SetColor ("_Color", new Color (1.0f, 1.0f, 1.0f, 1.0f));
                            break;     
                            case 4:
                                  matSky.SetColor ("_Color", new Color (a, a, a, 1.0f));
                                    obj[(int)varr[3]+1].renderer.enabled = false;
                                    for(int i=1; i<9; i++){
                                            obj[i].renderer.enabled = false;
                                    }
                                    // The result is 0 or 1. With 1 the flash repeats at once as a
                                    // double strike. With 0 no case matches, so nothing happens
                                    // until the next strike sets phase 1.
                                    varr[4] = Random.Range(0,2);
                            break; 
                    }
                }
           
            
        }
         
        private void MakeAction(int act){
        }
        
        private void DoFireworks(){
            if((Time.time-timeFirework) > timeFirework2){
                timeFirework = Time.time;
                timeFirework2 = Random.Range(0.2f,0.8f);
            }
        }
        
        private void O_SkyTexture(){
            // The offset moves at most one step per frame, so the scroll slows at frame rates
            // below about 33 fps. For tip 1 at -0.0005 per 0.03 s, the sky moves one full texture
            // width in about 60 s.
            if((Time.time-skyTime)>0.03f){
                skyTime = Time.time;
                skyOffsetX = skyOffsetX + skySpeed;
                Vector2 skyOffset = new Vector2(skyOffsetX, 0);
                matSky.SetTextureOffset("_MainTex", skyOffset);
            }
        }
        
        private void SetLightnings(){
            // The first strike waits 4 s, counted from varr[1], which is still 0.
            varr[2] = 4;
            for(int i=1; i<=8; i++){
                                // Transform.Find returns null for a missing child, and reading
                                // .gameObject from it then throws. All eight Lighting objects must
                                // exist under BG0<tip>.
                                obj[i] = gameObject.transform.Find("BG0"+tip+"/Lighting0"+i).gameObject;
                                obj[i].renderer.enabled = false;
            }
        }
        
        private void SetWaterFlow01(){
            for(int i=1; i<=8; i++){
                                obj2[i] = gameObject.transform.Find("BG0"+tip+"/water0"+i).gameObject;
                                obj2[i].renderer.enabled = false;
            }
            obj2[1].renderer.enabled = true;
        }
        
        private void SetWaterFlow03(){
            for(int i=1; i<=8; i++){
                                obj[i] = gameObject.transform.Find("BG0"+tip+"/Flow0"+i).gameObject;
                                obj[i].renderer.enabled = false;
            }
            for(int i=1; i<=8; i++){
                                obj2[i] = gameObject.transform.Find("BG0"+tip+"/water0"+i).gameObject;
                                obj2[i].renderer.enabled = false;
            }
            obj[1].renderer.enabled = true;
            obj2[1].renderer.enabled = true;
        }
        
        private void SetWaterFlow04(){
            for(int i=1; i<=8; i++){
                                obj[i] = gameObject.transform.Find("BG0"+tip+"/Flow0"+i).gameObject;
                                obj[i].renderer.enabled = false;
            }
            // The names are built as "water0"+i, so frames 10 and 11 must be named water010 and
            // water011.
            for(int i=1; i<=11; i++){
                                obj2[i] = gameObject.transform.Find("BG0"+tip+"/water0"+i).gameObject;
                                obj2[i].renderer.enabled = false;
            }
            obj[1].renderer.enabled = true;
            obj2[1].renderer.enabled = true;
        }
        
        private void SetWaterFlow05(){
            for(int i=1; i<=10; i++){
                                obj2[i] = gameObject.transform.Find("BG0"+tip+"/water0"+i).gameObject;
                                obj2[i].renderer.enabled = false;
            }
            obj2[1].renderer.enabled = true;
        }
        
        private void SetWaterFlow06(){
            for(int i=1; i<=8; i++){
                                obj2[i] = gameObject.transform.Find("BG0"+tip+"/water0"+i).gameObject;
                                obj2[i].renderer.enabled = false;
            }
            obj2[1].renderer.enabled = true;
        }
        
      void Start (){ 

                        enabledd = false;

                        bgColor = 1;
                        // The assignment two lines below replaces this value, so the default speed
                        // is 0.1. Tip 8 later raises it to 0.4.
                        speedAnim = 0.4f;
                        // This drift applies to tips 2 to 7. Tip 1 scrolls the other way at
                        // -0.0005, and tip 8 uses 0.0005.
                        skySpeed = 0.0002f;
                        speedAnim = 0.1f;
                       transform.localPosition = new Vector3(0, 0, -200);
                        // The instance is renamed after its tip, and the child lookups below use
                        // the same "BG0"+tip path.
                        name = "BG0"+tip;
                        body = gameObject.transform.Find("BG0"+tip).gameObject;
                        // Every tip needs "sky" and "base" children under BG0<tip>. If either is
                        // missing, Start throws and Update then fails on the null materials.
                        matSky = body.transform.Find("sky").gameObject.renderer.sharedMaterial;
                        matBase = body.transform.Find("base").gameObject.renderer.sharedMaterial;
                        matSky.SetColor ("_Color", new Color (1.0f, 1.0f, 1.0f, 1.0f));  
                        matBase.SetColor ("_Color", new Color (1.0f, 1.0f, 1.0f, 1.0f));  
                        switch(tip){
                                    case 1:
                                            matBaseW = body.transform.Find("water01").gameObject.renderer.sharedMaterial;
                                            
                                            speedAnim = 0.1f;
                                            skySpeed = -0.0005f;
                                            // TEXTURE FLOW
                                            SetWaterFlow01();
                                        break;
                                    case 3:
                                            matBaseF = body.transform.Find("Flow01").gameObject.renderer.sharedMaterial;
                                            matBaseW = body.transform.Find("water01").gameObject.renderer.sharedMaterial;
                                            speedAnim = 0.1f;
                                            // TEXTURE FLOW
                                            SetWaterFlow03();
                                        break;
                                    case 4:
                                            matBaseF = body.transform.Find("Flow01").gameObject.renderer.sharedMaterial;
                                            matBaseW = body.transform.Find("water01").gameObject.renderer.sharedMaterial;
                                            speedAnim = 0.1f;
                                            // TEXTURE FLOW
                                            SetWaterFlow04();
                                        break;
                                    case 5:
                                            matBaseW = body.transform.Find("water01").gameObject.renderer.sharedMaterial;
                                            speedAnim = 0.1f;
                                            // TEXTURE FLOW
                                            SetWaterFlow05();
                                        break;
                                    case 6:
                                            matBaseW = body.transform.Find("water01").gameObject.renderer.sharedMaterial;
                                            speedAnim = 0.1f;
                                            // TEXTURE FLOW
                                            SetWaterFlow06();
                                        break;
                                    case 8:
                                            speedAnim = 0.4f;
                                            skySpeed = 0.0005f;
                                            SetLightnings();
                                            
                                            // Tip 8 starts with the dimmed sky, which matches the
                                            // state O_Lightings returns to after each flash.
                                            matSky.SetColor ("_Color", new Color (0.88f, 0.88f, 0.88f, 1.0f));
                                        break;
                        }
                        
                        // The speed chosen for the tip is applied before Play. O_StopAnim later
                        // overrides it each frame for tips 1 and 4 only.
                        body.animation["idle"].speed = speedAnim;
                        body.animation.Play();
        }
        
        private void SetButt(GameObject obj){
        }
        
        private void SetMaterial(GameObject obj){
            GameObject myObj;
            foreach (Transform child in obj.transform){
                myObj = child.gameObject;
                
                if(myObj.name == "sky") myObj.renderer.material = matSky;
                else myObj.renderer.material = matBase;
                
                myObj.transform.localScale = new Vector3(1f, 1f, 1f);
                SetMaterial(myObj);
            }
        }
}
