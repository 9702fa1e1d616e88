/*
 * Drives one board block's animation frame by frame. SetData picks an action, a delay and
 * sometimes a distance. Update then fades the block in, slides it, or fades it out and destroys
 * it. Every finished animation calls Control.gameManager.SetCubeAnimationCount once. Fade-ins and
 * moves end in ACTION_SHOW, and removals end in Destroy. The action codes are public static ints
 * that callers pass to SetData.
 */
using UnityEngine;

public class CubeSpript : MonoBehaviour {
	public static int ACTION_IDLE=0;//没动作
	public static int ACTION_APPEND=1;//添加一行的动画
	public static int ACTION_UPMOVE=2;//方块上移的动作
	public static int ACTION_LEFTMOVE=3;//方块左移的动作
	public static int ACTION_FALL=4;//方块下落的动作
	/// <summary>
	/// Resting state reached after a fade-in or a move; Update has no branch for it, so the block
	/// stays still.
	/// </summary>
	public static int ACTION_SHOW=5;
	public static int ACTION_DIE=6;//方块消除的动作
	public static int ACTION_CHANGETYPE=7;//方块交换种类的动作
	public static int ACTION_CLEAR_COLUMN=8;//清列道具的动作
	public static int ACTION_CLEAR_ROW=9;//清行道具的动作
	public static int ACTION_RELIVE_CLEAR=10;//复活道具清屏的动作
	public static int ACTION_CLEAR_SAME_COLOR=11;//清同色道具的动作
	
	Vector3 appendSpeed=new Vector3(0,0.1f,0);
	Vector3 targetPosition;//目标位置
	Transform tf;//自己的transform
	float length;
	
	/// <summary>
	/// Units per second; SetData sets it to 2 for upward moves and to 10 for falls and left moves.
	/// </summary>
	float speed=2;
	int status;//状态
	/// <summary>
	/// White tint whose alpha is the fade value: the fade-in branch raises it and the removal
	/// branch lowers it.
	/// </summary>
	Color alphaColor=new Color(1,1,1, 1);
	float delayTime;//延迟时间
	float moveLength;//移动的长度（用来区分移动了多少了）
	Renderer renderer;
	/// <summary>
	/// Cached so that the removal branch switches to Transparent/Diffuse only once.
	/// </summary>
	Shader tempShader;//材质使用的Shader
	
	void AWake()
	{		
		status=ACTION_IDLE;
		tf=gameObject.transform;	//获取transform组件	
	}
	
	void Update()
	{
		//方块添加行
		if(status==ACTION_APPEND || status==ACTION_CHANGETYPE){
			delayTime-=Time.deltaTime;//倒计时，等倒计时结束才进行渐变动画
			if(delayTime>0){
				return;
			}
			gameObject.renderer.material.color=alphaColor;
			// Alpha climbs 1 per second, so a fade from 0 takes about one second and a CHANGETYPE
			// fade from 0.2 takes about 0.8 seconds.
			alphaColor.a+=Time.deltaTime*1;
			if(alphaColor.a>=1){
				//方块原本动作执行完
				gameObject.renderer.material.shader=Shader.Find("Mobile/Diffuse");//Shader从Transparent/Diffuse变为Mobile/Diffuse
				Control.gameManager.SetCubeAnimationCount();//通知游戏逻辑类
				status=ACTION_SHOW;
			}
		}
			
			else if(status==ACTION_UPMOVE || status==ACTION_FALL || status==ACTION_LEFTMOVE ){
				// Distance for this frame; at speed 10 and a 0.02 s frame the block moves 0.2
				// units.
				float tempLength=Time.deltaTime*speed;
				if(status==ACTION_UPMOVE){
					tf.position+=new Vector3(0, tempLength, 0);//设置方块的位置
				}else if(status==ACTION_FALL){
					tf.position-=new Vector3(0, tempLength, 0);
				}else if(status==ACTION_LEFTMOVE){
					tf.position-=new Vector3(tempLength, 0, 0);
				}
				moveLength-=tempLength;
				// Snapping to targetPosition removes the overshoot of the last step, so the block
				// ends exactly at the target SetData computed.
				if(moveLength<=0){
					status=ACTION_SHOW;
					tf.position=targetPosition;
					Control.gameManager.SetCubeAnimationCount();
				}			
				
			}else if(status==ACTION_DIE || status==ACTION_CLEAR_COLUMN || status==ACTION_CLEAR_ROW  || status==ACTION_RELIVE_CLEAR || status==ACTION_CLEAR_SAME_COLOR ){
				//方块消除
				delayTime-=Time.deltaTime;
				if(delayTime>0){
					return;
				}
				if(tempShader==null){
					// During the delay the block keeps the shader SetData set; after it, the fade
					// runs under Transparent/Diffuse.
					tempShader=Shader.Find("Transparent/Diffuse");
					gameObject.renderer.material.shader=tempShader;
				}
				gameObject.renderer.material.color=alphaColor;
				// Alpha falls 3 per second, so a fully opaque block vanishes in about a third of a
				// second.
				alphaColor.a-=Time.deltaTime*3;//渐变消失动画
				if(alphaColor.a<=0){	
					alphaColor.a=0;			
					Control.gameManager.SetCubeAnimationCount();
					// The count is reported before Destroy; the object is removed at the end of
					// the frame and runs no further Update.
					Destroy(gameObject);//销毁方块
				}	
			}
		
	}
	
	
	/// <summary>
	/// Starts an action with no movement: it stores the status and delay and prepares the material,
	/// and APPEND starts fully transparent.
	/// </summary>
	public void SetData(int status, float time){
		this.status=status;
		delayTime=time;
		if(status==ACTION_APPEND){
			gameObject.renderer.material.shader=Shader.Find("Transparent/Diffuse");//透明效果
			alphaColor.a=0;//全透明
			gameObject.renderer.material.color=alphaColor;
			
		}else if(status==ACTION_DIE || status==ACTION_CLEAR_COLUMN || status==ACTION_CLEAR_ROW || status==ACTION_RELIVE_CLEAR || status==ACTION_CLEAR_SAME_COLOR){			
			// Removal actions always wait 0.2 seconds, whatever time was passed in.
			delayTime=0.2f;
			gameObject.renderer.material.shader=Shader.Find("Particles/Alpha Blended");//半透明效果			
		}else if(status==ACTION_CHANGETYPE){
			gameObject.renderer.material.shader=Shader.Find("Transparent/Diffuse");//透明效果
			gameObject.renderer.enabled=true;
			// The changed block starts faintly visible at alpha 0.2, and Update fades it up from
			// there.
			alphaColor.a=0.2f;
			gameObject.renderer.material.color=alphaColor;			
		}
	}
	
	
	//根据方块动作设定相应的目标位置
	public void SetData(int status, float time, float length){
		this.status=status;
		delayTime=time;
		moveLength=length;
		if(status==ACTION_UPMOVE){
			// tf is filled here on demand because the move branch of Update reads it.
			if(tf==null){
				tf=gameObject.transform;	
			}
			// Upward moves target one unit above the current position.
			targetPosition=(tf.position)+new Vector3(0,1,0);
			speed=2;
		}else if(status==ACTION_FALL){
			if(tf==null){
				tf=gameObject.transform;	
			}
			// A fall of length 3 from y=5 targets y=2, which it reaches at 10 units per second in
			// about 0.3 s.
			targetPosition=(tf.position)-new Vector3(0,length,0);
			speed=10;
		}else if(status==ACTION_LEFTMOVE){
			if(tf==null){
				tf=gameObject.transform;	
			}
			targetPosition=(tf.position)-new Vector3(length,0,0);
			speed=10;
		}
		
	}
}
