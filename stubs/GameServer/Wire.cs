// Stand-in for the game server (plain: not the real game's rules): the frame both ways.
using System;
using System.IO;
using System.Text;

namespace GameServer
{
    /// <summary>
    /// 一条发给客户端的消息：int32 总长(含自身) | int16 opcode | 字段。int 4 字节，字符串 int16 字节数 + UTF-8
    /// </summary>
    public class Msg
    {
        public readonly Opcodes Op;
        private readonly MemoryStream mStream = new MemoryStream();
        private readonly BinaryWriter mWriter;

        public Msg(Opcodes op)
        {
            Op = op;
            mWriter = new BinaryWriter(mStream);
        }

        public Msg I(params int[] values)
        {
            foreach (int v in values)
            {
                mWriter.Write(v);
            }
            return this;
        }

        public Msg S(string s)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(s ?? string.Empty);
            mWriter.Write((short)bytes.Length);
            mWriter.Write(bytes);
            return this;
        }

        public byte[] Frame()
        {
            mWriter.Flush();
            byte[] body = mStream.ToArray();
            byte[] frame = new byte[6 + body.Length];
            BitConverter.GetBytes(frame.Length).CopyTo(frame, 0);
            BitConverter.GetBytes((short)Op).CopyTo(frame, 4);
            body.CopyTo(frame, 6);
            return frame;
        }

        /// <summary>
        /// 请求的结果：opcode 0 | int32 请求 opcode | int32 错误码 (0 = 成功)
        /// </summary>
        public static Msg Result(Opcodes request, int errcode)
        {
            return new Msg(Opcodes.PROC_CLIENT_SUCCESS).I((int)request, errcode);
        }
    }

    /// <summary>
    /// 客户端发来的一帧的字段读取；读过头时读作 0 / 空串
    /// </summary>
    public class Req
    {
        public readonly Opcodes Op;
        private readonly BinaryReader mReader;

        public Req(Opcodes op, byte[] payload)
        {
            Op = op;
            mReader = new BinaryReader(new MemoryStream(payload));
        }

        public int I()
        {
            return mReader.BaseStream.Length - mReader.BaseStream.Position >= 4 ? mReader.ReadInt32() : 0;
        }

        public string S()
        {
            if (mReader.BaseStream.Length - mReader.BaseStream.Position < 2)
            {
                return string.Empty;
            }
            int len = mReader.ReadInt16();
            return Encoding.UTF8.GetString(mReader.ReadBytes(len));
        }
    }
}
