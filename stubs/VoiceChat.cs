// Stand-in for VoiceChat, the voice link between the stations of a 3-D operating group. There is
// no voice network here: Start joins nothing and no audio is captured or sent.
using System;
using System.Windows.Forms;

namespace VoiceChat
{
    public class VoiceChatDLL
    {
        public void Start(Form owner, string host)
        {
        }

        public void Dispose()
        {
        }
    }
}
