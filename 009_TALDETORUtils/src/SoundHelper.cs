/*
 * Plays alert sounds and reads text aloud without making the caller wait for the speech. PlaySound
 * builds a wav path from the enum member name under the Sounds folder of the current directory and
 * starts playback. ReadText hands the text to a delegate invoked on a thread-pool thread, which
 * speaks it on the default audio device. Both swallow every exception, so a missing file or audio
 * device fails silently.
 */
using System;
using System.Media;
using System.Speech.Synthesis;
namespace TALDETOR.Utils
{
    public delegate void ReadTextHandler(string text);

    /// <summary>
    /// Each member name is used unchanged as a wav file name, so adding or renaming a member needs
    /// a matching file in the Sounds folder.
    /// </summary>
    public enum SoundType
    {
        Alert,
        DepositeUnEnough,
        Connect,
        Delete,
        Disconnect,
        News,
        Ok,
        Timeout,
        Information,
        CallNextID
    }

    public class SoundHelper
    {
        public static  void PlaySound(SoundType soundType)
        {
            try
            {
                using (var player = new SoundPlayer(Environment.CurrentDirectory + "/Sounds/" + soundType.ToString() + ".wav"))
                {
                    player.Play();
                }
            }
            catch { ; }
           
        }
        /// <summary>
        /// 异步朗读文本
        /// </summary>
        public static void ReadText(string text)
        {
            var handler = new ReadTextHandler(AsyncReadTextCallBack);
            handler.BeginInvoke(text, null, null);
        }

        private static void AsyncReadTextCallBack(string text)
        {
            try
            {
                using (var speech = new SpeechSynthesizer())
                {
                    speech.Volume = 100;
                    speech.Rate = 0;
                    speech.SetOutputToDefaultAudioDevice();
                    PromptBuilder prompt = new PromptBuilder();
                    prompt.AppendText(text);
                    speech.Speak(prompt);
                }
            }
            catch { ; }
        }
    }
}
