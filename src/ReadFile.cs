/*
 * Loads a whole binary file into memory, then reads typed values from it in sequence. The source
 * is either a TextAsset from Resources or a file under Resource.S_DIR. Process must succeed before
 * any Get method is called, and Close releases the streams. GetString and GetArray read the short
 * length prefix that WriteFile's PutString and PutArray write.
 */
using UnityEngine;
using System.IO;
using System.Text;

/// <summary>
/// 文件读取处理
/// 读取的资源默认路径是resources文件夹下，如果该类创建后设置filename为路径字符串，会指向新的路径
/// 
/// 注意事项：资源读取属于静态资源读取，不能通过会java工具ResBuire等工具在工程中重新生成资源ID。
/// </summary>
public class ReadFile
{
	private FileStream fs=null;
	private BinaryReader br=null;
	private MemoryStream ms=null;
	
	private string filename=null;
	
	/// <summary>
	/// Chooses the source in Process: true loads from Resources, false reads from S_DIR.
	/// </summary>
	private bool isInter=false;//是否是内部资源


	/// <summary>
	/// 构造函数
	/// </summary>
	/// <param name="filename">文件名称</param>
	/// <param name="ok">true表示是工程内资源 false表示外部sd卡文件</param>
	public ReadFile(string filename, bool ok)
	{
		this.filename=filename;
		
		isInter=ok;
		
	}
	
	
	/// <summary>
	/// Returns false when the asset or file is missing; the Get methods then have no reader to use.
	/// </summary>
	public bool Process()
	{	
			
		if(isInter){
			Debug.Log("ReadFile filename="+filename);
			//如果是内部文件则读取resources文件夹下的资源文件(资源文件就是APD被编译产出的文件，读取几只需要读文件后缀名.bytes)
			TextAsset textAsset = (TextAsset)Resources.Load(filename,typeof(TextAsset));
			if(textAsset==null){
				return false;
			}
			
			ms=new MemoryStream(textAsset.bytes);
			br=new BinaryReader(ms);
			
			Resources.UnloadAsset(textAsset);//读取关闭后，释放该文件名资源，方便对该文件重新存储数据。
			textAsset=null;
			
		}else{			
			
			
			//如果是外部文件则读取sd卡下的文件
			string pathfilename=Resource.S_DIR+filename;
			
			if(!File.Exists(pathfilename)){
				return false;
			}
			
			fs=File.OpenRead(pathfilename);
			
			// The whole file is read into memory, and fs stays open until Close.
			byte[] b=new byte[fs.Length];
			fs.Read(b,0, (int)fs.Length);
			
			ms = new MemoryStream(b);
			br=new BinaryReader(ms);
		}		
		
		return true;
		
	}
	
	
	/// <summary>
	/// Each stream is closed once and set to null, so a second call does nothing.
	/// </summary>
	public void Close(){
		
		if(ms != null){
			ms.Close();
			ms=null;
		}
		
		
		if(br!=null)
		{
			br.Close();
			br=null;
		}
		
		if(fs!=null){
			fs.Close();
			fs=null;
		}		
		
	}
	
	public byte GetByte(){
		
		byte b=br.ReadByte();
		return b;
	}
    
	public bool GetBool(){
		
		return br.ReadBoolean();
	}
	
	public short GetShort(){
		
		short b=br.ReadInt16();
		return b;
	}
	
	public int GetInt(){
		
		int b=br.ReadInt32();
		return b;
	}
	
	public long GetLong(){
		
		long b=br.ReadInt64();
		return b;
	}
	
	public float GetFloat(){
		
		float b=br.ReadSingle();
		return b;
	}
	
	public double GetDouble(){
		
		double b=br.ReadDouble();
		return b;
	}
	
	/// <summary>
	/// Decodes a length-prefixed run of UTF-8 bytes, the format WriteFile.PutString writes.
	/// </summary>
	public string GetString(){
		
		byte[] b=GetArray();
		
		string s=Encoding.GetEncoding("utf-8").GetString(b);
		
		return s;
	}
	
	public byte[] GetArray(){
		
		//应该是读取有多少个元素然后才开始读取数据
		short len=br.ReadInt16();
		// The prefix is a little-endian Int16; a prefix of 5 reads the next 5 bytes, and fewer
		// come back if the stream ends first.
		byte[] b=br.ReadBytes(len);
		
		return b;
	}
	

}
