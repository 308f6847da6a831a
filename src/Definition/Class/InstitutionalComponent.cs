/*
 * Holds a list of parts, which ReadInfoFromXml fills from Comm.GetInstComponentFunc. Parts is left
 * unchanged when no loader is set.
 */
using System;
using System.Collections.Generic;
using ZedGraph;

namespace MotorSelection.Definition.Class
{
    [Serializable]
    public class InstitutionalComponent
    {
        public List<Part> Parts;

        public void ReadInfoFromXml()
        {
            if (Comm.GetInstComponentFunc != null) Parts = Comm.GetInstComponentFunc();
        }
    }
}
