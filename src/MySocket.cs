/*
 * Serves one TCP request per BeginAcceptData call. It answers with point values, a raw unmanaged
 * buffer or path strings, and applies value writes through delegates the owner sets. m_state gates
 * each call: the caller sets it to 1, it becomes 2 once a client connects, and it returns to 0
 * when the call ends, so it must be set to 1 again for the next request. Frames hold a 4-byte
 * version and a 50-byte zero-padded ASCII header name, then two bodies, each with a 4-byte
 * version, a 4-byte length and that many ASCII bytes.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using DLLWinLib;
using System.Runtime.InteropServices;

namespace IxreVio
{
	public class MySocket 
	{
		/// <summary>
		/// Created on first access from ServerPort and listening on all local addresses. ServerPort
		/// must hold an integer by then, and later changes to it are not seen.
		/// </summary>
		public System.Net.Sockets.TcpListener Server
		{
			get
			{
				if (m_server == null)
				{
					// Every address of the machine, 127.0.0.1 among them.
					IPAddress localAddr = IPAddress.Any;
					m_server = new TcpListener(localAddr, Convert.ToInt32(ServerPort));
				}
				return m_server;
			}
		}
		/// <summary>
		/// Unmanaged memory copied to the client for GETBUF; it must hold at least m_pointbufsize
		/// bytes.
		/// </summary>
		public IntPtr m_pointbuf = new IntPtr();
		public int m_state = 0;
		public string m_strWorkPath = "";
		public string m_strAscFile = "";
		public int m_pointbufsize = 0;
		/// <summary>
		/// When the getter is null, GETVALUE answers -1; when a setter is null, its set request
		/// changes nothing.
		/// </summary>
		public DLLWin_SetPointValue_Define DLLWin_SetPointValue = null;
		public DLLWin_GetPointValue_Define DLLWin_GetPointValue = null;
		public DLLWin_SetPointValue2_Define DLLWin_SetPointValue2 = null;

		public string ServerPort = "";
		private System.Net.Sockets.TcpListener m_server = null;

		public MySocket(string serverPort)
		{
			ServerPort = serverPort;
		}
		/// <summary>
		/// Blocks until one client connects, handles its single request, then closes both the
		/// client and the listener. Returns false when m_state is not 1 or anything throws, such as
		/// a bad body length or an unparsable number. Unknown headers and set requests get no reply
		/// but still return true.
		/// </summary>
		public bool BeginAcceptData()
		{
			
			if(m_state != 1)
			{
				return false;
			}
			
			TcpClient client = null;
			try
			{
				// Uses a backlog of 0. The finally block stops the listener again, so no
				// connections are accepted between calls.
				Server.Start(0);
			
				client = Server.AcceptTcpClient();
				
				m_state = 2;
				
				Message msginfo = new Message();
				
				NetworkStream stream = client.GetStream();

				int recvBytes;
				int nRecv = 0;
				
				// Chunks go one after another until the request is whole or the peer closes.
				while (!msginfo.IsWhole(nRecv) && (recvBytes = stream.Read(msginfo.MsgData, nRecv, msginfo.MsgData.Length - nRecv)) != 0)
				{
					// nRecv is both the offset for the next read and the byte count that IsWhole
					// checks.
					nRecv += recvBytes;
				}

				// If the peer closed early, the bytes it never sent are still zero in the fresh
				// buffer, so a body there parses as an empty string.
				msginfo.BuftoMessage();
				if(msginfo.GetHeader() == SocketHead.GETVALUE)
				{	
					string strPointId = msginfo.GetBody1();
					Message retmsginfo = new Message();
					retmsginfo.SetHeader(SocketHead.POINTVALUE);
					retmsginfo.SetBody1(strPointId);
					float value = -1;
					if(DLLWin_GetPointValue != null)
					{
						value = DLLWin_GetPointValue(strPointId);
					}
					// value.ToString() uses the current culture, so the decimal separator follows
					// this machine's settings.
					retmsginfo.SetBody2(value.ToString());
					retmsginfo.MessagetoBuf();
					stream.Write(retmsginfo.MsgData, 0, retmsginfo.nMessageLength);
				}
				else if(msginfo.GetHeader() == SocketHead.GETBUF)
				{
					// GETBUF replies with raw bytes and no Message framing; with a size of 0
					// nothing is sent.
					if(m_pointbufsize > 0)
					{
						byte[] arrbuf = new byte[m_pointbufsize];
						Marshal.Copy(m_pointbuf,arrbuf,0,m_pointbufsize);
						stream.Write(arrbuf,0,m_pointbufsize);
					}
				}
				else if(msginfo.GetHeader() == SocketHead.GETWORKPATH)
				{					
					Message retmsginfo = new Message();
					retmsginfo.SetHeader(SocketHead.WORKPATH);
					retmsginfo.SetBody1(m_strWorkPath);
					retmsginfo.SetBody2(m_strAscFile);
					retmsginfo.MessagetoBuf();
					stream.Write(retmsginfo.MsgData, 0, retmsginfo.nMessageLength);
				}
				else if(msginfo.GetHeader() == SocketHead.SETVALUE)
				{
					string strPointId = msginfo.GetBody1();
					string strValue = msginfo.GetBody2();
					// Convert.ToSingle parses with the current culture; text it cannot parse
					// throws, and the call returns false.
					float value = Convert.ToSingle(strValue);

					if(DLLWin_SetPointValue != null)
					{
						DLLWin_SetPointValue(strPointId,value);
					}
				}
				else if(msginfo.GetHeader() == SocketHead.SETVALUEBYINDEX)
				{
					string strPointId = msginfo.GetBody1();
					short nObjIndex = 0;
					short nPropIndex = 0;

					// The index pair arrives as obj&prop in the first body; for example "3&7"
					// gives object 3 and property 7. Any other shape is ignored, and numbers
					// outside the short range throw.
					string[] arrStr= strPointId.Split('&');
					if(arrStr.Length == 2)
					{
						nObjIndex = Convert.ToInt16(arrStr[0]);
						nPropIndex = Convert.ToInt16(arrStr[1]);

						string strValue = msginfo.GetBody2();
						float value = Convert.ToSingle(strValue);

                        if (DLLWin_SetPointValue2 != null)
						{
							DLLWin_SetPointValue2(nObjIndex,nPropIndex,value);
						}		
					}
				}
			}
			catch
			{
				return false;
			}
			finally
			{
				if (client != null)
				{
					client.Close();
				}
				// Runs on every path, so the listener never stays open after a call and m_state
				// always ends at 0.
				Server.Stop();
				m_state = 0;
			}
			return true;
		}
		public void End()
		{
		}
		/// <summary>
		/// Called from another thread, this stops a listener that is waiting in AcceptTcpClient.
		/// That call then throws, and BeginAcceptData returns false.
		/// </summary>
		public void Stop()
		{
			Server.Stop();
		}
	}
	/// <summary>
	/// One request or reply: a fixed 1024-byte buffer plus a header and two bodies, converted in
	/// that order by MessagetoBuf and BuftoMessage.
	/// </summary>
	public class Message 
	{
		public byte[] MsgData = new byte[1024];
		public int nMessageLength = 0;
	
		private MessageHeader m_header = new MessageHeader();
		private MessageBody m_body1 = new MessageBody();
		private MessageBody m_body2 = new MessageBody();

		public void SetHeader(string msg)
		{
			m_header.SetMessage(msg);
		}
		public void SetBody1(string msg)
		{
			m_body1.SetMessage(msg);
		}
		public void SetBody2(string msg)
		{
			m_body2.SetMessage(msg);
		}
		public string GetHeader()
		{
			return m_header.m_header;
		}
		public string GetBody1()
		{
			return m_body1.m_strmsg;
		}
		public string GetBody2()
		{
			return m_body2.m_strmsg;
		}
		public void MessagetoBuf()
		{
			int nBufSize = 0;
			int nLen = 0;
			
			for(int i=0;i<1024;i++)
				MsgData[i] = 0;

			// Sections are written back to back. For body1 "A1" and body2 "3.5", the header fills
			// bytes 0–53, body1 fills 54–63 (8 + 2) and body2 fills 64–74 (8 + 3), so
			// nMessageLength is 75.
			nLen = m_header.MessagetoBuf(MsgData,nBufSize);
			nBufSize += nLen;

			nLen = m_body1.MessagetoBuf(MsgData,nBufSize);
			nBufSize += nLen;

			nLen = m_body2.MessagetoBuf(MsgData,nBufSize);
			nBufSize += nLen;

			nMessageLength = nBufSize;
		}
		/// <summary>
		/// Whether the first count bytes of MsgData hold a whole message: the header and both
		/// bodies, each body with its length.
		/// </summary>
		public bool IsWhole(int count)
		{
			int nBufSize = m_header.MESSAGEHEADERLEN + 4;
			for (int i = 0; i < 2; i++)
			{
				if (count < nBufSize + 8)
					return false;
				// Each body's length sits 4 bytes into its 8-byte prefix. With lengths 2 and 3,
				// nBufSize grows from 54 to 64 and then to 75, and 75 received bytes make the
				// message whole.
				nBufSize += 8 + BitConverter.ToInt32(MsgData, nBufSize + 4);
			}
			return count >= nBufSize;
		}
		public void BuftoMessage()
		{
			int nBufSize = 0;
			int nLen = 0;
			// Parsing follows the write order; a body length outside its range throws
			// FormatException.
			nLen = m_header.BuftoMessage(MsgData,nBufSize);
			nBufSize += nLen;
			nLen = m_body1.BuftoMessage(MsgData,nBufSize);
			nBufSize += nLen;
			nLen = m_body2.BuftoMessage(MsgData,nBufSize);
			nBufSize += nLen;
		}
		
	}	
	public class MessageHeader 
	{
		public int nVersion = 1;
		public int MESSAGEHEADERLEN = 50;
		public string m_header;
		public MessageHeader()
		{			
		}
		/// <summary>
		/// Text longer than 46 characters is ignored, and the previous header stays; it starts as
		/// null.
		/// </summary>
		public void SetMessage(string str)
		{
			int len=str.Length;
			if(len > MESSAGEHEADERLEN-4)
				return;
			m_header = str;
		}
		public int MessagetoBuf(byte[] msgdata,int offset)
		{
			int nBufSize = 0;
			
			byte[] versionbuf = BitConverter.GetBytes(nVersion);
			for(int i=0;i<4;i++)
			{
				msgdata[i+offset] = versionbuf[i];
			}
			nBufSize = 4;
						
			int len = m_header.Length;
			for(int i=0;i<len;i++)
			{
				// Each char is cast to its low byte, so only ASCII text survives the round trip.
				msgdata[i+nBufSize+offset] = (byte)m_header[i];	
			}			
			for(int i=len;i<MESSAGEHEADERLEN;i++)
			{
				msgdata[i+nBufSize+offset] = 0;	
			}			
			nBufSize += MESSAGEHEADERLEN;
			return nBufSize;
		}
		public int BuftoMessage(byte[] msgdata,int offset)
		{
			byte[] versionbuf = new byte[4];
			for(int i=0;i<4;i++)
			{
				versionbuf[i] = msgdata[i+offset];
			}
			nVersion = BitConverter.ToInt32(versionbuf,0);
			byte[] strbuf = new byte[MESSAGEHEADERLEN];
			int len = 0;
			// Reads up to the first zero byte. Headers set through SetMessage are at most 46
			// characters, so a zero follows them within the 50 bytes.
			for(int i=0;i<MESSAGEHEADERLEN;i++)
			{
				strbuf[i] = msgdata[i+offset+4];	
				len = i;
				if(strbuf[i] == 0)
				{
					break;
				}
			}
			m_header = System.Text.Encoding.ASCII.GetString(strbuf,0,len);
			return MESSAGEHEADERLEN+4;
		}
	}
	public class MessageBody 
	{
		public int nVersion = 1;
		public int nLength = 0;
		public string m_strmsg = "";
		public int MAXBODYBUFLEN = 300;

		public MessageBody()
		{
		}
		/// <summary>
		/// Text longer than 296 characters is ignored, and the body keeps its previous text and
		/// length.
		/// </summary>
		public void SetMessage(string str)
		{
			int len = str.Length;
			if(len > MAXBODYBUFLEN-4)
				return;
			m_strmsg = str;
			nLength = len;
		}
		public int MessagetoBuf(byte[] msgdata,int offset)
		{
			int nBufSize = 0;

			byte[] versionbuf = BitConverter.GetBytes(nVersion);
			for(int i=0;i<4;i++)
			{
				msgdata[i+offset] = versionbuf[i];
			}
			nBufSize += 4;


			byte[] lenbuf = BitConverter.GetBytes(nLength);
			for(int i=0;i<4;i++)
			{
				msgdata[i+nBufSize+offset] = lenbuf[i];
			}
			nBufSize += 4;

			for(int i=0;i<nLength;i++)
			{
				msgdata[i+nBufSize+offset] = (byte)m_strmsg[i];	
			}			
			nBufSize += nLength;
			return nBufSize;
		}
		public int BuftoMessage(byte[] msgdata,int offset)
		{
			byte[] versionbuf = new byte[4];
			for(int i=0;i<4;i++)
			{
				versionbuf[i] = msgdata[i+offset];
			}
			nVersion = BitConverter.ToInt32(versionbuf,0);

			for(int i=0;i<4;i++)
			{
				versionbuf[i] = msgdata[i+offset+4];
			}
			nLength = BitConverter.ToInt32(versionbuf,0);
			// Rejects negative lengths, lengths over 296, and lengths that would run past the
			// buffer. At offset 54 in 1024 bytes, that last limit is 962.
			if(nLength < 0 || nLength > MAXBODYBUFLEN-4 || nLength > msgdata.Length - offset - 8)
			{
				nLength = 0;
				m_strmsg = "";
				throw new FormatException("Invalid message body length.");
			}
			
			byte[] strbuf = new byte[nLength];
			for(int i=0;i<nLength;i++)
			{
				strbuf[i] = msgdata[i+8+offset];
			}
			m_strmsg = System.Text.Encoding.ASCII.GetString(strbuf);
			return nLength+8;
		}
	}

	/// <summary>
	/// GETVALUE, GETBUF, GETWORKPATH, SETVALUE and SETVALUEBYINDEX are the requests MySocket
	/// handles; POINTVALUE and WORKPATH are its reply headers.
	/// </summary>
	public class SocketHead
	{
		public const string GETVALUE = "GETVALUE";
		public const string POINTVALUE = "POINTVALUE";
		public const string SETVALUE = "SETVALUE";
		public const string GETBUF = "GETBUF";
		public const string GETWORKPATH = "GETWORKPATH";
		public const string WORKPATH = "WORKPATH";
        /// <summary>
        /// 利用index来赋值
        /// </summary>
		public const string SETVALUEBYINDEX = "SETVALUEBYINDEX";
	}
}
