xmessage -title "Sample dialog" -buttons Yes:0,No:1 -default Yes "Press Return to close"
