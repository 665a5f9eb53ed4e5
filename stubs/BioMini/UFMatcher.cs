// Stand-in for the Suprema BioMini SDK's template matcher (UFMatcher, UFM_STATUS). Not the vendor's code: two
// templates match when at least 90% of their bytes agree (position by position), the best such candidate wins
// an identification.
using System;

namespace BioMini
{
    public enum UFM_STATUS
    {
        OK = 0,
        ERROR = -1,
        INVALID_PARAM = -2,
    }

    public class UFMatcher
    {
        private const double Threshold = 0.9;

        public UFMatcher()
        {
            InitResult = UFM_STATUS.OK;
            SecurityLevel = 4;
        }

        public UFM_STATUS InitResult { get; private set; }
        public int SecurityLevel { get; set; }
        public bool FastMode { get; set; }

        public static UFM_STATUS GetErrorString(UFM_STATUS res, out string message)
        {
            message = res.ToString();
            return UFM_STATUS.OK;
        }

        public UFM_STATUS Verify(byte[] template1, int template1Size, byte[] template2, int template2Size, out bool verifySucceed)
        {
            verifySucceed = false;
            if (!Valid(template1, template1Size) || !Valid(template2, template2Size)) return UFM_STATUS.INVALID_PARAM;
            verifySucceed = Score(template1, template1Size, template2, template2Size) >= Threshold;
            return UFM_STATUS.OK;
        }

        /// <summary>matchIndex: the best-scoring of the first dbCount templates that matches, or -1.</summary>
        public UFM_STATUS IdentifyMT(byte[] template, int templateSize, byte[][] dbTemplates, int[] dbTemplateSizes, int dbCount, int timeout, out int matchIndex)
        {
            matchIndex = -1;
            if (!Valid(template, templateSize) || dbTemplates == null || dbTemplateSizes == null || dbCount > dbTemplates.Length) return UFM_STATUS.INVALID_PARAM;
            double best = 0;
            for (int i = 0; i < dbCount; i++)
            {
                if (!Valid(dbTemplates[i], dbTemplateSizes[i])) return UFM_STATUS.INVALID_PARAM;
                double score = Score(template, templateSize, dbTemplates[i], dbTemplateSizes[i]);
                if (score >= Threshold && score > best)
                {
                    best = score;
                    matchIndex = i;
                }
            }
            return UFM_STATUS.OK;
        }

        private static bool Valid(byte[] template, int size)
        {
            return template != null && size > 0 && size <= template.Length;
        }

        private static double Score(byte[] a, int aSize, byte[] b, int bSize)
        {
            int n = Math.Min(aSize, bSize);
            int same = 0;
            for (int i = 0; i < n; i++)
                if (a[i] == b[i]) same++;
            return (double)same / Math.Max(aSize, bSize);
        }
    }
}
