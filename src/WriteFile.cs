/*
 * Buffers binary values in memory and writes them to a file under Resource.S_DIR on Close, in the
 * layout ReadFile reads back. The constructor deletes any existing file first, so each instance
 * replaces the file's contents.
 */
using System.IO;
using System.Text;
using UnityEngine;

public class WriteFile
{
	private FileStream fs = null;
	private BinaryWriter bw = null;
	private MemoryStream ms = null;
	private string file;
	
	public WriteFile(string filename)
	{
		file=Resource.S_DIR+filename;
		
		if(File.Exists(file)){
			File.Delete(file);
		}
		
		
		// The file is opened here but receives nothing until Close calls WriteData.
		fs = File.OpenWrite(file);
		ms = new MemoryStream();
		bw = new BinaryWriter(ms);
	}
	
	private void WriteData()
	{
		byte[] data = ms.ToArray();
		fs.Write(ms.ToArray(), 0, data.Length);
		data = null;
	}
	
	/// <summary>
	/// Without Close nothing reaches the file; call it only once, since WriteData runs before the
	/// null checks.
	/// </summary>
	public void Close()
	{
		
		WriteData();
		
		if(ms!=null){
			ms.Close();
			ms=null;
		}
		
		if(bw!=null){
			bw.Close();
			bw=null;
		}
		
		if(fs!=null){
			fs.Close();
			fs=null;
		}
		
	}
	
	public void PutByte(byte data)
	{
		bw.Write(data);
	}
	
	public void PutBoolean(bool data)
	{
		bw.Write(data);
	}
	
	public void PutShort(short data)
	{
		bw.Write(data);
	}
	
	public void PutInt(int data)
	{
		bw.Write(data);
	}
	
	public void PutLong(long data)
	{
		bw.Write(data);
	}
	
	public void PutFloat(float data)
	{
		bw.Write(data);
	}
	
	public void PutString(string data)
	{
		byte[] strB = Encoding.UTF8.GetBytes(data);
		
		if(strB !=null) {
			// The length is written as a little-endian Int16, so strings of up to 32767 UTF-8
			// bytes round-trip through ReadFile.GetString.
			bw.Write((short)strB.Length);
			bw.Write(strB);
		}
		
	}
	
	public void PutArray(byte[] data)
	{
		bw.Write((short)data.Length);
		bw.Write(data);
		
	}
	
	public void PutLongArray(byte[] data)
	{
		// No length prefix is written, so the reader must know how many bytes follow.
		bw.Write(data);
	}
}
