/*
 * Maps a target average success rate to the per-attempt constant of a chance that grows linearly
 * with each failed attempt, caching results by the rate truncated to two decimals.
 * GetConstFromProb checks the cache, CFromP bisects for the constant, and PFromC computes the
 * average rate that a given constant yields.
 */
using System;
using System.Collections.Generic;

namespace RensaNix.SyreTia.Battle.Prob
{
    public static class PrdGraph
    {
        static private Dictionary<float, float> _probToCDict = new Dictionary<float, float>();
        static public float GetConstFromProb(float prob)
        {
            // 向下取两位小数然后为了性能进行缓存
            prob = (int) (prob * 100) / 100f;
            // Because of the truncation, 0.257 and 0.25 share the cached entry for 0.25.
            if (_probToCDict.ContainsKey(prob))
            {
                return _probToCDict[prob];       
            }
            _probToCDict.Add(prob, CFromP(prob));
                
            return _probToCDict[prob];
        }

        static private float CFromP(float p)
        {
            if (p <= 0f)
            {
                return 0f;
            }
            float upbound = p;
            float downbound = 0f;
            float m_const = 0f;
            float current_prob = 1f;
            while (true)
            {
                m_const = (upbound + downbound) / 2f;
                float m_current_prob = PFromC(m_const); 
                // The search stops once an iteration yields exactly the same rate as the one
                // before, meaning the float midpoint no longer changes the result.
                if (System.Math.Abs(m_current_prob - current_prob) <= 0f) break;
                if (m_current_prob > p)
                {
                    upbound = m_const;
                }
                else
                {
                    downbound = m_const;
                }
                current_prob = m_current_prob;
            }
            return m_const;
        }

        static private float PFromC(float c)
        {
            if (c <= 0f)
            {
                return 0f;
            }
            float accumulate = 0f;
            float expectation = 0f;
            int maxn = (int) Math.Ceiling(1f / c);
            for (int n = 1; n <= maxn; n++)
            {
                // Attempt n succeeds with chance min(1, n*c), given that all earlier attempts
                // failed; with c = 0.5 that gives 0.5 and 0.5, an expected 1.5 attempts, so 1/1.5
                // ≈ 0.667 is returned.
                float m_prob = System.Math.Min(1, n * c) * (1 - accumulate);
                accumulate += m_prob;
                expectation += n * m_prob;
            }
            return 1f / expectation;
        }

    }
}
