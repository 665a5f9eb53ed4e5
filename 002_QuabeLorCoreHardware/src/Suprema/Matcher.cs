/*
 * Compares fingerprint templates through a UFMatcher, either one-to-one (Verify) or one-to-many
 * against user records (Identify). InitMatcher must run first, since both other methods use the
 * matcher it creates. Identify splits each stored fingerprint into two templates, sends them to
 * IdentifyMT in batches, and maps the best hit back to its user. Matcher errors are logged and
 * returned as false or default.
 */
using BioMini;
using QuabeLor.Core;
using NLog;
using System;
using System.Linq;

namespace QuabeLor.Core.Hardware.Suprema
{
    public class Matcher
    {
        Logger Log = LogManager.GetCurrentClassLogger();

        private UFMatcher m_Matcher;

        /// <summary>
        /// Batch capacity for one IdentifyMT call; a batch never actually reaches it (see the fill
        /// check).
        /// </summary>
        private const int MAX_TEMPLATE_NUM = 300;
        private const int TEMPLATE_SIZE = 384;

        /// <summary>
        /// Creates a new matcher on every call and keeps it even when init fails; the result is
        /// true only for UFM_STATUS.OK.
        /// </summary>
        public bool InitMatcher()
        {
            m_Matcher = new UFMatcher();

            if (m_Matcher.InitResult == UFM_STATUS.OK)
            {
                Log.Debug("UFMatcher - Init: OK");
                Log.Debug(string.Format("UFMatcher - SecurityLevel: {0} | FastMode: {1}", m_Matcher.SecurityLevel, m_Matcher.FastMode));
                return true;
            }
            else
            {
                string strMessage;
                UFMatcher.GetErrorString(m_Matcher.InitResult, out strMessage);
                Log.Warn("UFMatcher Init: " + strMessage);
                return false;
            }
        }

        /// <summary>
        /// A matcher error also returns false, so callers can't tell an error from a non-match.
        /// </summary>
        public bool Verify(byte[] templateBase, byte[] template, int templateSize = TEMPLATE_SIZE)
        {
            bool matched = false;

            UFM_STATUS result = m_Matcher.Verify(templateBase, templateSize, template, templateSize, out matched);
            if (result != UFM_STATUS.OK)
            {
                String message;
                UFMatcher.GetErrorString(result, out message);
                Log.Info("UFMatcher Verify: " + message);
                return false;
            }
            else
                return matched;

        }

        public UserFingerprint Identify(UserFingerprint[] users, byte[] template, int templateSize = TEMPLATE_SIZE)
        {
            int i = 0;
            // Each pass matches one batch; i carries over so the next pass resumes at the first
            // user not yet sent.
            for (; ; )
            {
                int templateNum = 0;    // 카운터
                byte[][] candidateLib = new byte[MAX_TEMPLATE_NUM][];
                int[] candidateLen = new int[MAX_TEMPLATE_NUM];
                int[] candidateSerial = new int[MAX_TEMPLATE_NUM];

                while (templateNum < MAX_TEMPLATE_NUM)
                {
                    if (i >= users.Count())
                        break;


                    if (users[i].fingerprints == null)
                    {
                        i++;
                        continue;
                    }

                    // A user's templates go in only if they fit with room to spare. Example: with
                    // 296 filled, one fingerprint (298) fits, but two (300) wait for the next
                    // batch.
                    if (templateNum + (users[i].fingerprints.Count * 2) >= MAX_TEMPLATE_NUM)
                        break;
                    
                    foreach (byte[] fingerprint in users[i].fingerprints)
                    {
                        candidateLib[templateNum] = new byte[TEMPLATE_SIZE];
                        // Each stored fingerprint needs at least 768 bytes: the first 384 are one
                        // template and the next 384 another.
                        Array.Copy(fingerprint, 0, candidateLib[templateNum], 0, TEMPLATE_SIZE);
                        candidateLen[templateNum] = TEMPLATE_SIZE;
                        candidateSerial[templateNum] = i;
                        templateNum++;

                        candidateLib[templateNum] = new byte[TEMPLATE_SIZE];
                        Array.Copy(fingerprint, TEMPLATE_SIZE, candidateLib[templateNum], 0, TEMPLATE_SIZE);
                        candidateLen[templateNum] = TEMPLATE_SIZE;
                        candidateSerial[templateNum] = i;
                        templateNum++;
                    }


                    i++;
                }

                int db_count = templateNum;


                // Reached once every user has been consumed without a match, which ends the
                // search.
                if (db_count == 0)
                    return default(UserFingerprint);

                int highest_score_index = -1;

                UFM_STATUS result = m_Matcher.IdentifyMT(template, templateSize, candidateLib, candidateLen, db_count, 5000, out highest_score_index);
                if (result != UFM_STATUS.OK)
                {
                    String message;
                    UFMatcher.GetErrorString(result, out message);
                    Log.Info("UFMatcher Identify: " + message);
                    return default(UserFingerprint);
                }

                
                if (highest_score_index >= 0)
                {
                    Log.Debug("Identification succeed (Match Index." + highest_score_index + ") (Match Serial." + candidateSerial[highest_score_index] % db_count + ")");

                    // candidateSerial maps the matched template index back to its user index.
                    return users[candidateSerial[highest_score_index]];
                }
            }
        }
        

    }
}
