public delegate bool __DialogCallback__(object obj);
