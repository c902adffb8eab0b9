/*
 * Holds a mutable From/To time range; the constructor does not check that From precedes To.
 */
using System;
using System.Linq;

namespace DalvaTo
{
    public class TimeLimitsPair
    {
        public DateTime From, To;
        public TimeLimitsPair(DateTime from, DateTime to)
        {
            From = from;
            To = to;
        }
    }
}
