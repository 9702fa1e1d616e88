using UnityEngine;

/// <summary>
/// 
/// GUI 控件
/// 
/// 
/// </summary>

public abstract class IGUIBase
{	
	
	
    public static int STATUS_NOSHOW=0; //未加载状态        
	public static int STATUS_OPEN=1; //打开状态
	public static int STATUS_SHOW=2; //正常显示        
	public static int STATUS_CLOSE=3; //关闭状态
	public static int STATUS_LOADING=4; //加载状态
	
	public static int ANI_MODE1=1; //模拟1效果
	public static int ANI_MODE2=2; //模拟2效果
	 
	public int iId=0;//层级    
	public long iGuid=0;//唯一标示
	public float x=0; //x    
	public float y=0; //y    
	public int iWidth=0; //宽度    
	public int iHeight=0; //高度   
	public int iWidthStep=0;//宽度动画步伐
	public int iHeightStep=0;//高度动画步伐 
	public int iCurrentWidth=0;//当前宽度  
	public int iCurrentHeight=0;//当前高度       
	public int iStatus; //自身状态 
	private int iFilterEventType;  //过滤事件类型   
	
	private int iProcessCount=0; //1.0.2r21新增 进度条计数
	public bool isCloseLastGUI=false; //关闭当前窗体时 是否开启上层窗体 //1.0.2r21新增
	public bool isFocus=false; //焦点问题 1.0.2r21新增
	public bool isShow=false; //防止加载层级显示在后面，加载完后就关闭  1.0.2r21新增
	private bool isShowLoading=false;//是否有加载动态界面
	private bool isMask=false;//是否有遮罩层
	public float tempAniTime=0;
	
	public float aniTime=0.02f; //动画延迟控制   有的会改动  不要动
	
	
	public GUIResource guiRes; //控件
	
	private Color guiColor=new Color(1,1f,1f,0);
	
	/// <summary>
	/// Init runs before DoLoadLayout so subclass data exists when LoadLayout builds the layout;
	/// focus and the filter are set last.
	/// </summary>
	public IGUIBase(bool _show, bool _islayout){
		
		isShowLoading=_show;
		if(isShowLoading){
			iStatus=STATUS_LOADING;
		}else{
			iStatus=STATUS_SHOW;
		}
		
		Init();
		
		DoLoadLayout(_islayout); //不需要家在的话，控件宽高都没有，直接使用时会出现这样的问题
		
		isFocus=true;
		iFilterEventType=-1;
	}
	
	public abstract void Init(); //初始化 主要是子类初始化一些数据
	
	public abstract GUIResource LoadLayout(); //加载自身布局 包含所有控件的
	
	public abstract int LoadRes(int _count); //子类加载自己的资源
	
	public abstract void Close(); //关闭
	
	public abstract void Action();   //控件动作
	
	public abstract void Draw(); //详细显示        
	
	public abstract void DrawLoad(int _count); //加载显示     
	
	public abstract void DrawBG(); //背景层 
	
	public abstract void DrawMask();
	
	//1.0.2r17新增
	public abstract void GUIEvent(int _eventType); //被动接收事件  ////控件被动接收事件
	
	//1.0.2r21新增
	void DoLoadLayout(bool isload){
		
		if(isload)
		{
			
			// guiRes is only filled when the caller asks for layout loading; otherwise width and
			// height stay 0.
			guiRes = LoadLayout();	
			
		}
		
		if(guiRes!=null){
			
			iWidth=guiRes.width;
			iHeight=guiRes.height;				
		}
		
		// In open status the window starts at 1x1, centred, and grows by a fifth of its size per
		// step, so a width of 500 grows by 100 each step.
		if(iStatus==STATUS_OPEN){
			iCurrentWidth=1;
			iCurrentHeight=1;
			iWidthStep=iWidth/5;
			iHeightStep=iHeight/5;
			
			x=(Screen.width-iCurrentWidth)/2;
			y=(Screen.height-iCurrentHeight)/2;
		}else{
			// Any other status shows the window at full size, at the layout origin if there is
			// one, else centred.
			iCurrentWidth=iWidth;
			iCurrentHeight=iHeight;
			if(guiRes!=null){
				
				x=guiRes.ox;
				y=guiRes.oy;
			}else{
				x=(Screen.width-iCurrentWidth)/2;
				y=(Screen.height-iCurrentHeight)/2;
			}
		}		
	
	}
	
	//////////////////////////共用函数////////////////////////////////////////
	
	/// <summary>
	/// 显示layout
	/// </summary>
	public void Open()
	{
		isShow=true;
	}
	
	public void Run()
	{
		//动画效果
		if(iStatus==STATUS_OPEN)
		{
			aniTime-=Time.deltaTime;
			// One growth step every 0.02 s; once the width is within 4 of the target both sides
			// snap to full size and the window switches to normal display.
			if(aniTime<0)
			{
				aniTime=0.02f;
				iCurrentWidth+=iWidthStep;
				iCurrentHeight+=iHeightStep;
				
				x=(Screen.width-iCurrentWidth)/2;
				y=(Screen.height-iCurrentHeight)/2;
				
				if(Mathf.Abs(iCurrentWidth-iWidth)<4)
				{
					iCurrentWidth=iWidth;
					iCurrentHeight=iHeight;
					
					iStatus=STATUS_SHOW;
				}
				
			}
			
		}
		
		Action();
		
	}
	
	/// <summary>
	/// 对外显示
	/// </summary>
	public void Show()
	{
		// Nothing is drawn until Open has been called.
		if(!isShow){
			return;
		}
		
		//根据动画分别显示出来
			
		if(iStatus==STATUS_LOADING){			
			
			DrawLoad(iProcessCount); //显示加载动画 //传递一个参数，标记感叹符
			
			//调取子类自己加载
			iProcessCount=LoadRes(iProcessCount);
			
			//这里判断是否加载完成
			if(iProcessCount>=10){
				iStatus=STATUS_SHOW;
			}	
			
		}else{
			
			if(isMask){
				DrawMask();	//显示背景遮罩层
			}
			
			DrawBG(); //背景层显示	//全区域重绘		
			Draw(); //详细内容显示
			
		}		
		
	}
	
	
	/// <summary>
	/// 关闭时
	/// </summary>
	public void Free()
	{
		//1.0.2r21新增
		if(guiRes!=null){
			// Layout resources are freed before the subclass Close runs.
			guiRes.Free();
		}
			
		Close();
		
		
	}
	
	
	//event 都需要先判断状态，被动处理事件相关
	
	//1.0.2r17重新改动
	public void ProcessEvent(int _eventType)
	{
		Debug.Log("ProcessEvent1="+_eventType);
		//设置了过滤状态
		if(iFilterEventType!=-1){
			
			if(iFilterEventType!=_eventType){
				
				return;
			}
		}
		
		//1.0.2r21新增
		if(!isFocus){
			return;
		}
		
		GUIEvent(_eventType);	
	}
	
		
	/// <summary>
	/// 设置唯一标识
	/// 在加进队列时
	/// </summary>
	/// <param name="_guid"></param>
	public void SetGUID(long _guid){
		iGuid=_guid;
	}
	
	//1.0.2r21新增
	public void SetFoucs(bool _ok){
		isFocus=_ok;
	}
	
	//1.0.3r01新增
	public void SetMask(bool _ok){
		isMask=_ok;
	}
	
	//设置过滤类型
	public void SetFilter(int _eventType){
		iFilterEventType=_eventType;
	}
	
	
	
	
}
