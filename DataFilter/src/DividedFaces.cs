/*
 * Pairs an upper and a lower face list, both created empty in the constructor, so callers can fill
 * them through the getters without null checks.
 */
using System.Collections.Generic;

namespace DataFilter
{
    public class DividedFaces
    {
        private List<Face> mpUppers;
        private List<Face> mpLowers;
        
        public DividedFaces()
        {
            mpUppers = new List<Face>();
            mpLowers = new List<Face>();
        }

        public List<Face> Uppers
        {
            get { return mpUppers; }
        }

        public List<Face> Lowers
        {
            get { return mpLowers; }
        }
    }
}
