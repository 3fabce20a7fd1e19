<?php
function countWords($text) {
    $count = 0;
    $i = 0;
    $words = explode(" ", $text);
    while ($i < count($words)) {
        if (strstr($words[$i], "a")) {
            $count = $count + 1;
        }
        $i = $i + 1;
    }
    return $count;
}

class Counter {
    var $total;

    function add($n) {
        $this->total = $this->total + $n;
        return $this->total;
    }
}
?>
