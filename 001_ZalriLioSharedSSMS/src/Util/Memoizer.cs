/*
 * Caches a function's result per argument, or per argument pair, for the life of the memoizer.
 * Under a lock, the first Get for a key runs the inner function and stores its result; later Gets
 * return the stored value. The lock is held while the function runs, so calls are serialized, and
 * entries are never removed.
 */
using System;
using System.Collections.Generic;
using ZalriLio.Shared.Utils.Collections;

namespace ZalriLio.SharedSSMS.Util
{
    public class Memoizer<TArg, TRet>
    {
        private readonly Func<TArg, TRet> m_InnerFunction;
        private readonly IDictionary<TArg, TRet> m_Memoed = new Dictionary<TArg, TRet>();
        private readonly object m_Lock = new object();

        public Memoizer(Func<TArg, TRet> innerFunction)
        {
            if (innerFunction == null) throw new ArgumentNullException("innerFunction");

            m_InnerFunction = innerFunction;
        }

        /// <summary>
        /// For example, Get(5) twice calls the inner function once; if it throws, nothing is stored
        /// and the next Get(5) tries again.
        /// </summary>
        public TRet Get(TArg arg)
        {
            lock (m_Lock)
            {
                TRet ret;
                if (!m_Memoed.TryGetValue(arg, out ret))
                {
                    ret = m_InnerFunction(arg);
                    // Add cannot meet a duplicate key here, because the lookup and insert happen
                    // under the same lock.
                    m_Memoed.Add(arg, ret);
                }
                return ret;
            }
        }
    }

    public class Memoizer<TArg1, TArg2, TRet>
    {
        private readonly Func<TArg1, TArg2, TRet> m_InnerFunction;
        private readonly IDictionary<Pair<TArg1, TArg2>, TRet> m_Memoed = new Dictionary<Pair<TArg1, TArg2>, TRet>();
        private readonly object m_Lock = new object();

        public Memoizer(Func<TArg1, TArg2, TRet> innerFunction)
        {
            if (innerFunction == null) throw new ArgumentNullException("innerFunction");

            m_InnerFunction = innerFunction;
        }

        public TRet Get(TArg1 arg1, TArg2 arg2)
        {
            lock (m_Lock)
            {
                // The two arguments are combined into one Pair key, so lookups depend on Pair's
                // equality and hash code.
                var key = new Pair<TArg1,TArg2>(arg1, arg2);
                TRet ret;
                if (!m_Memoed.TryGetValue(key, out ret))
                {
                    ret = m_InnerFunction(arg1, arg2);
                    m_Memoed.Add(key, ret);
                }
                return ret;
            }
        }
    }
}
