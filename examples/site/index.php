<?php
$agent = $_SERVER['HTTP_USER_AGENT'];
$browser = strstr($agent, "Mozilla");
$c = new Counter();
$n = $c->add(countWords($agent));
?>
