public delegate void SaveDataEvent();
