/*
 * Serializable holder for a heist list and a generation counter.
 */
using System;
using System.Collections.Generic;

namespace HeistGame
{

    [System.Serializable]
    public class HeistDatabse
    {
        public List<Heist> heistsList;
        public int heistGenerationCounter = 0;
    }



}
