/*
 * Point_Define holds two shorts that default to -1 and two Int32 values that default to 0, and
 * Point_Lists is a plain List of them.
 */
using System;
using System.Collections.Generic;
namespace IxreVio
{
    public class Point_Define
    {
        public short m_index = -1;
        public short m_tail = -1;
        public Int32 m_hi = 0, m_low =0;
        public Point_Define()
        { }
    }
    public class Point_Lists : List<Point_Define>
    {
        public Point_Lists()
        { }
    
    }
}
